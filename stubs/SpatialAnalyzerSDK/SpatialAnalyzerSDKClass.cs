// Stand-in for SpatialAnalyzer's SDK (the COM interop class SpatialAnalyzerSDK.SpatialAnalyzerSDKClass),
// which this machine can't have. It is written from SPACSA's calls alone and keeps SA's state in-process:
// the objects of a plain-text template, each with a 4x4 working transform, and a simulated instrument.
// Each executed step prints one line to standard output with its name, its arguments and its outcome.
namespace SpatialAnalyzerSDK
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;

    /// <summary>
    ///     Class <c>SpatialAnalyzerSDKClass</c> runs the measurement plan steps that SPACSA sets
    ///     against the objects of the template that was opened last.
    /// </summary>
    public class SpatialAnalyzerSDKClass
    {
        /// <summary>
        ///     Class <c>SAObject</c> an object of SA: collection, name, type and working transform.
        /// </summary>
        private class SAObject
        {
            public string Coll, Name, Type;
            public double[,] T;

            public override string ToString()
            {
                return Coll + "::" + Name + "::" + Type;
            }
        }

        private List<SAObject> objects = new List<SAObject>();
        private bool connected;
        private bool instrumentRunning;
        private string step = "";
        private Dictionary<string, object> args = new Dictionary<string, object>();
        private Dictionary<string, object> results = new Dictionary<string, object>();
        private int stepResult;

        public bool ConnectEx(string ip, ref int status)
        {
            // The address is ignored and the connection always succeeds in this stub, whereas
            // SpatialAnalyzer's SDK connects to a running SA at that address and can fail.
            connected = true;
            status = 0;
            return connected;
        }

        public bool SetStep(string name)
        {
            step = name;
            args.Clear();
            return true;
        }

        /// <summary>
        ///     Function <c>ExecuteStep</c> runs the step that was set with its arguments.
        /// </summary>
        /// <returns>false when not connected or when the step fails</returns>
        public bool ExecuteStep()
        {
            results.Clear();
            bool success = connected && RunStep();
            stepResult = success ? 2 : 3;
            Console.WriteLine(step + " (" + string.Join("; ", args.Select(a => a.Key + " = " + Show(a.Value))) + "): " + (success ? "succeeded" : "failed"));
            return success;
        }

        public bool GetMPStepResult(ref int result)
        {
            result = stepResult;
            return true;
        }

        private bool RunStep()
        {
            switch (step)
            {
                case "Open Template File":
                    return OpenTemplateFile((string)Arg("Template File Name"));
                case "Start Instrument Interface":
                    if (Equals(Arg("Run in Simulation"), true))
                    {
                        instrumentRunning = true;
                    }
                    return instrumentRunning;
                case "Stop Instrument Interface":
                    instrumentRunning = false;
                    return true;
                case "Verify Instrument Connection":
                    results["Connected?"] = instrumentRunning;
                    return true;
                case "Auto Measure Points":
                    // the simulated instrument measures the nominal targets exactly
                    SAObject reference = Find(Arg("Reference Group Name"));
                    if (!instrumentRunning || reference == null)
                    {
                        return false;
                    }
                    AddObject((string)Arg("Actuals Group Name (to be measured)"), "Point Group", reference.T, false);
                    return true;
                case "Make a Collection Object Name Ref List - By Type":
                    List<SAObject> inColl = objects.FindAll(o => Equals(Arg("Collection"), o.Coll));
                    results["Resultant Collection Object Name List"] = inColl.FindAll(o => Equals(Arg("Object Type"), o.Type)).Select(o => o.ToString()).ToArray();
                    return inColl.Count > 0;
                case "Copy Object":
                    SAObject source = Find(Arg("Source Object"));
                    if (source == null)
                    {
                        return false;
                    }
                    AddObject((string)Arg("New Object Name"), source.Type, source.T, Equals(Arg("Overwrite if exists?"), true));
                    return true;
                case "Best Fit Transformation - Group to Group":
                    SAObject refGroup = Find(Arg("Reference Group"));
                    SAObject corrGroup = Find(Arg("Corresponding Group"));
                    if (refGroup == null || corrGroup == null)
                    {
                        return false;
                    }
                    // the transform that moves the corresponding group onto the reference group
                    results["Transform in Working"] = Multiply(refGroup.T, InverseRigid(corrGroup.T));
                    results["Optimum Transform"] = results["Transform in Working"];
                    // RMS and maximum deviation are fixed at zero in this stub, unlike SA, which
                    // computes them from the residuals of the fitted points.
                    results["RMS Deviation"] = 0.0;
                    results["Maximum Absolute Deviation"] = 0.0;
                    return true;
                case "Transform Objects by Delta (About Working Frame)":
                    SAObject[] toTransform = ((Array)Arg("Objects to Transform")).Cast<object>().Select(Find).ToArray();
                    if (toTransform.Contains(null))
                    {
                        return false;
                    }
                    foreach (SAObject o in toTransform)
                    {
                        o.T = Multiply((double[,])Arg("Delta Transform"), o.T);
                    }
                    return true;
                case "Get Working Transform of Object (Fixed XYZ)":
                    SAObject obj = Find(Arg("Object Name"));
                    if (obj == null)
                    {
                        return false;
                    }
                    results["Transform"] = obj.T;
                    return true;
                // Any step not listed here does nothing and counts as succeeded in this stub,
                // whereas SA carries the step out and can report that it failed.
                default:
                    return true;
            }
        }

        /// <summary>
        ///     Function <c>OpenTemplateFile</c> replaces the objects with those of the template: a line
        ///     an object, "Collection::Object::Type", then optionally its 16 transform numbers row by row.
        /// </summary>
        private bool OpenTemplateFile(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return false;
            }
            objects.Clear();
            foreach (string line in File.ReadAllLines(fileName))
            {
                string[] tokens = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                int nameTokens = tokens.Length > 16 ? tokens.Length - 16 : tokens.Length;
                if (nameTokens == 0)
                {
                    continue;
                }
                double[,] t = Identity();
                for (int i = nameTokens; i < tokens.Length; i++)
                {
                    t[(i - nameTokens) / 4, (i - nameTokens) % 4] = double.Parse(tokens[i], CultureInfo.InvariantCulture);
                }
                string[] parts = SplitName(string.Join(" ", tokens, 0, nameTokens));
                objects.Add(new SAObject { Coll = parts[0], Name = parts[1], Type = parts[2], T = t });
            }
            return true;
        }

        /// <summary>
        ///     Function <c>Find</c> finds an object by "Coll::Obj::Type", or by "Coll::Obj" whatever its type.
        /// </summary>
        private SAObject Find(object collObjName)
        {
            return objects.Find(o => Equals(collObjName, o.ToString()) || Equals(collObjName, o.Coll + "::" + o.Name));
        }

        /// <summary>
        ///     Function <c>AddObject</c> makes the object "Coll::Obj". A taken name is replaced when
        ///     overwrite is true, else the new object gets a free name with "-1", "-2", ... added.
        /// </summary>
        private void AddObject(string collObjName, string type, double[,] t, bool overwrite)
        {
            string[] parts = SplitName(collObjName);
            SAObject o = new SAObject { Coll = parts[0], Name = parts[1], Type = type, T = t };
            if (overwrite)
            {
                objects.Remove(Find(collObjName));
            }
            for (int i = 1; Find(o.Coll + "::" + o.Name) != null; i++)
            {
                o.Name = parts[1] + "-" + i;
            }
            objects.Add(o);
        }

        private static string[] SplitName(string name)
        {
            return name.Split(new string[] { "::" }, StringSplitOptions.None);
        }

        private static double[,] Identity()
        {
            double[,] t = new double[4, 4];
            for (int i = 0; i < 4; i++)
            {
                t[i, i] = 1;
            }
            return t;
        }

        private static double[,] Multiply(double[,] a, double[,] b)
        {
            double[,] r = new double[4, 4];
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    for (int k = 0; k < 4; k++)
                    {
                        r[i, j] += a[i, k] * b[k, j];
                    }
                }
            }
            return r;
        }

        /// <summary>
        ///     Function <c>InverseRigid</c> inverts a rotation and translation: R transposed, -R^T·p.
        /// </summary>
        private static double[,] InverseRigid(double[,] t)
        {
            double[,] r = Identity();
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    r[i, j] = t[j, i];
                    r[i, 3] -= t[j, i] * t[j, 3];
                }
            }
            return r;
        }

        private object Arg(string name)
        {
            object value;
            args.TryGetValue(name, out value);
            return value;
        }

        private static string Show(object value)
        {
            if (value is Array)
            {
                return "{" + string.Join(" ", ((Array)value).Cast<object>().Select(v => Convert.ToString(v, CultureInfo.InvariantCulture))) + "}";
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        ///     Function <c>SetArg</c> stores an argument of the step, unwrapped from its VariantWrapper;
        ///     the parts of a compound argument are joined with "::".
        /// </summary>
        private bool SetArg(string name, params object[] parts)
        {
            object value = parts.Length == 1 ? parts[0] : string.Join("::", parts);
            args[name] = value is VariantWrapper ? ((VariantWrapper)value).WrappedObject : value;
            return true;
        }

        /// <summary>
        ///     Function <c>GetArg</c> hands back the value that the last step produced under that name.
        /// </summary>
        private bool GetArg<T>(string name, ref T value)
        {
            object result;
            if (!results.TryGetValue(name, out result))
            {
                return false;
            }
            value = (T)(result is double[,] ? ((double[,])result).Clone() : result);
            return true;
        }

        public bool SetSAInteractionModeArg(string name, string mode) { return SetArg(name, mode); }
        public bool SetMPInteractionModeArg(string name, string mode) { return SetArg(name, mode); }
        public bool SetMPDialogInteractionModeArg(string name, string mode) { return SetArg(name, mode); }
        public bool SetFilePathArg(string name, string path, bool relative) { return SetArg(name, path); }
        public bool SetBoolArg(string name, bool value) { return SetArg(name, value); }
        public bool SetIntegerArg(string name, int value) { return SetArg(name, value); }
        public bool SetDoubleArg(string name, double value) { return SetArg(name, value); }
        public bool SetStringArg(string name, string value) { return SetArg(name, value); }
        public bool SetObjectTypeArg(string name, string type) { return SetArg(name, type); }
        public bool SetDistanceUnitsArg(string name, string units) { return SetArg(name, units); }
        public bool SetSystemStringArg(string name, string value) { return SetArg(name, value); }
        public bool SetInstTypeNameArg(string name, string type) { return SetArg(name, type); }
        public bool SetCollectionNameArg(string name, string coll) { return SetArg(name, coll); }
        public bool SetColInstIdArg(string name, string coll, int instIdx) { return SetArg(name, coll, instIdx); }
        public bool SetCollectionObjectNameArg(string name, string coll, string obj) { return SetArg(name, coll, obj); }
        public bool SetPointNameArg(string name, string coll, string grp, string target) { return SetArg(name, coll, grp, target); }
        public bool SetCollectionObjectNameRefListArg(string name, ref object list) { return SetArg(name, list); }
        public bool SetCollectionGroupNameRefListArg(string name, ref object list) { return SetArg(name, list); }
        public bool SetTransformArg(string name, ref object transform) { return SetArg(name, transform); }
        public bool SetWorldTransformArg(string name, ref object transform, double scale) { return SetArg(name, transform) && SetArg("Scale", scale); }

        public bool SetProjectionOptionsArg(string name, string projection, bool b1, bool b2, double d1, bool b3, double d2)
        {
            return SetArg(name, projection, b1, b2, d1, b3, d2);
        }

        public bool SetFitDofOptionsArg(string name, bool b1, bool b2, bool b3, bool b4, bool b5, bool b6, bool b7)
        {
            return SetArg(name, b1, b2, b3, b4, b5, b6, b7);
        }

        public bool GetBoolArg(string name, ref bool value) { return GetArg(name, ref value); }
        public bool GetIntegerArg(string name, ref int value) { return GetArg(name, ref value); }
        public bool GetDoubleArg(string name, ref double value) { return GetArg(name, ref value); }
        public bool GetStringArg(string name, ref string value) { return GetArg(name, ref value); }
        public bool GetCollectionNameArg(string name, ref string value) { return GetArg(name, ref value); }
        public bool GetCollectionGroupNameRefListArg(string name, ref object list) { return GetArg(name, ref list); }
        public bool GetColInstIdRefListArg(string name, ref object list) { return GetArg(name, ref list); }
        public bool GetTransformArg(string name, ref object transform) { return GetArg(name, ref transform); }

        public bool GetWorldTransformArg(string name, ref object transform, ref double scale)
        {
            // The scale is always 1 in this stub, whereas SA hands back the scale that goes with
            // the transform.
            scale = 1;
            return GetArg(name, ref transform);
        }

        public bool GetColInstIdArg(string name, ref string coll, ref int instIdx)
        {
            object collInstId = null;
            if (!GetArg(name, ref collInstId))
            {
                return false;
            }
            string[] parts = SplitName((string)collInstId);
            coll = parts[0];
            instIdx = int.Parse(parts[1]);
            return true;
        }
    }
}
