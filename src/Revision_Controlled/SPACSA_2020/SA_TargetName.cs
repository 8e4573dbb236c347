namespace SPAC
{
    /// <summary>
    ///     Class <c>SA_TargetName</c> the collection, point group and name of a target point in SA.
    /// </summary>
    public class SA_TargetName
    {
        public string Coll;
        public string Grp;
        public string Target;

        public string GetCollName()
        {
            return Coll;
        }

        public string GetGrpName()
        {
            return Grp;
        }

        public string GetTargetName()
        {
            return Target;
        }
    }
}
