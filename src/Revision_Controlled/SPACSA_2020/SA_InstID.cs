using System;

namespace SPAC
{
    /// <summary>
    ///     Class <c>SA_InstID</c> the collection and index of an instrument in SA.
    /// </summary>
    [Serializable]
    public class SA_InstID
    {
        public string Coll;
        public int instIdx;

        public string GetColl()
        {
            return Coll;
        }

        public int GetInstIdx()
        {
            return instIdx;
        }
    }
}
