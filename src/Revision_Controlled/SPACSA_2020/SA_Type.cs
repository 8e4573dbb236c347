namespace SPAC
{
    /// <summary>
    ///     Class <c>SA_Type</c> an SA object type and its name in SA.
    /// </summary>
    public class SA_Type
    {
        public enum TypeIdx
        {
            ePointGroup,
            eFrame,
            eSurface
        }

        private static readonly string[] typeNames = { "Point Group", "Frame", "Surface" };
        private TypeIdx typeIdx;

        public SA_Type()
        {
        }

        public SA_Type(TypeIdx t)
        {
            typeIdx = t;
        }

        public void SetType(TypeIdx t)
        {
            typeIdx = t;
        }

        /// <summary>
        ///     Function <c>GetTypeName</c> the type name as SA writes it, e.g. "Point Group"
        /// </summary>
        public string GetTypeName()
        {
            return typeNames[(int)typeIdx];
        }
    }
}
