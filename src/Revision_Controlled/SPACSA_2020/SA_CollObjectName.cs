using System;
using System.Collections.Generic;

namespace SPAC
{
    /// <summary>
    ///     Class <c>SA_CollObjectName</c> the collection, object name and type of an SA object.
    /// </summary>
    public class SA_CollObjectName
    {
        private string coll;
        private string obj;
        private string typeName;

        public SA_CollObjectName(string coll, string obj, SA_Type.TypeIdx type)
        {
            this.coll = coll;
            this.obj = obj;
            typeName = new SA_Type(type).GetTypeName();
        }

        public string GetCollName()
        {
            return coll;
        }

        public string GetObjName()
        {
            return obj;
        }

        /// <summary>
        ///     Function <c>GetCollObjName</c> the name in the form of SA's reference lists: "Coll::Obj::Type"
        /// </summary>
        public string GetCollObjName()
        {
            return coll + "::" + obj + "::" + typeName;
        }

        /// <summary>
        ///     Function <c>SetCollObjectNameType</c> sets all three parts from "Coll::Obj::Type" as SA lists it
        /// </summary>
        public void SetCollObjectNameType(string collObjNameType)
        {
            string[] parts = collObjNameType.Split(new string[] { "::" }, StringSplitOptions.None);
            coll = parts[0];
            obj = parts[1];
            typeName = parts[2];
        }
    }

    /// <summary>
    ///     Class <c>SA_CollObjectNameList</c> a list of SA objects, e.g. the objects to transform.
    /// </summary>
    public class SA_CollObjectNameList
    {
        public List<SA_CollObjectName> collObjNameRefList = new List<SA_CollObjectName>();

        public void GetStringList(ref List<string> strList)
        {
            foreach (SA_CollObjectName collObjName in collObjNameRefList)
            {
                strList.Add(collObjName.GetCollObjName());
            }
        }
    }
}
