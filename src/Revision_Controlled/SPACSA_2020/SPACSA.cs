/*
 * Drives a SpatialAnalyzer session through its SDK, wrapping each measurement plan command in one
 * method. Each wrapper follows the same sequence: SetStep names the command, Set*Arg calls fill
 * its inputs and ExecuteStep runs it. On success, GetMPStepResult is checked for DoneSuccess
 * before Get*Arg calls copy outputs into ref parameters or into fields of the settings object. The
 * SDK holds one current step, so a helper that executes its own step (the instrument connection
 * check or a collection list query) must finish before the caller's SetStep, and ConnectToSA must
 * run first. Transforms and name lists cross the COM boundary wrapped in VariantWrapper, and fit
 * and vector group statistics land in shared settings fields, so a later call overwrites an
 * earlier one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Linq;
using System.Threading;

namespace SPAC
{
    /// <summary>
    /// Inherits the SDK client class, so SetStep, the typed Set/Get argument calls, ExecuteStep and
    /// GetMPStepResult used throughout are base class methods acting on one shared current step.
    /// </summary>
    public class SPACSA : SpatialAnalyzerSDK.SpatialAnalyzerSDKClass
    {
        /// <summary>
        /// Mirrors the integer step result codes that GetMPStepResult reports; the methods below
        /// cast DoneSuccess to int and compare it with the raw value.
        /// </summary>
        public enum MPStatus : int   // from SA-SDK.h
        {
            SdkError = -1,			      // An SDK error occurred
            Undone = 0,			          // Step has not been executed yet
            InProgress = 1,			      // Step is executing
            DoneSuccess = 2,		      // Step successfully completed	
            DoneFatalError =3,		      // Step ended with fatal error	
            DoneMinorError =4,		      // Step ended but with minor error	
            CurrentTask =5,  // SAAPI Modified - indicates that SA is currently working a task except for In Progress -- not used in the SDK dll            
        };

        /// <summary>
        /// Set by ConnectToSA from the ConnectEx result; nothing in this class clears it.
        /// </summary>
        public bool connected;
        /// <summary>
        /// Filled by reference from ConnectEx; any value other than zero is reported as a
        /// connection failure, even when ConnectEx returned true.
        /// </summary>
        int statusCode;
        public bool bRunning;

        /// <summary>
        /// Reads the result code of the most recently executed step and casts it to MPStatus; a
        /// code outside the enum's values is cast without a check, so it may match no named member.
        /// </summary>
        public MPStatus IsMPRunning()
        {
            int stepResultVal = 0;
            GetMPStepResult(ref stepResultVal);
            return (MPStatus)stepResultVal;
        }

        // Connect to SA via the SDK interface - this has to be call first.
        public bool ConnectToSA()
        {
            connected = ConnectEx("127.0.0.1", ref statusCode);
            // Both checks must pass. When either fails, a message box shows the code and the
            // interaction mode is not set, but the return value is connected alone.
            if (!connected || statusCode != 0)
            {
                MessageBox.Show("Unable to Connect to SA.  Status Code: " + statusCode);

            }
            else
            {
                // Runs as soon as the connection succeeds so that later steps run without modal
                // prompts holding up the script.
                SetInteractionMode();   // control dialogs (message boxs) chatter
            }
            return connected;
        }

        /// <summary>
        /// A complete step of its own: the three mode arguments silence SA's dialogs, keep
        /// measurement plans from halting and still let plan dialogs interact with the application;
        /// returns ExecuteStep's result.
        /// </summary>
        public bool SetInteractionMode()
        {
            SetStep("Set Interaction Mode");
            SetSAInteractionModeArg("SA Interaction Mode", "Silent");
            SetMPInteractionModeArg("Measurement Plan Interaction Mode", "Never Halt");
            SetMPDialogInteractionModeArg("Measurement Plan Dialog Interaction Mode", "Allow Application Interaction");
            return ExecuteStep();
        }

        public bool NewSAFile()
        {
            SetStep("New SA File");
            return ExecuteStep();
        }

        /// <summary>
        /// Saves to the path from ts.GetSAJobName() with the serial number option turned off.
        /// </summary>
        public bool SAFileSaveAs(SPACSettings ts)
        {
            SetStep("Save As...");
            SetFilePathArg("File Name", ts.GetSAJobName(), false);
            SetBoolArg("Add Serial Number?", false);
            SetIntegerArg("Optional Number", 0);
            return ExecuteStep();
        }

        public bool OpenSAFile(string filename)
        {
            SetStep("Open SA File");
            SetFilePathArg("SA File Name", filename, false);
            return ExecuteStep();
        }
        public bool OpenSATemplateFile(string filename)
        {
            SetStep("Open Template File");
            SetFilePathArg("Template File Name", filename, false);
            return ExecuteStep();
        }
        /// <summary>
        /// Lists objects of one type in collection coll and appends their names to strList, keeping
        /// existing entries. Names are read only when the step executed and reported DoneSuccess,
        /// while the return value reflects ExecuteStep alone, so true can come back with strList
        /// unchanged.
        /// </summary>
        public bool MakeACollectionObjectNameRefList_ByType(string coll, SA_Type type, ref List<string> strList)
        {
            SetStep("Make a Collection Object Name Ref List - By Type");
            SetStringArg("Collection", coll);
            SetObjectTypeArg("Object Type", type.GetTypeName());
            bool success = ExecuteStep();
            if (success)
            {
                int stepResultVal = 0;
                GetMPStepResult(ref stepResultVal);
                if (stepResultVal == (int)MPStatus.DoneSuccess)
                {
                    GetCollectionObjectRefListFromSA(ref strList);
                }
            }
            return success;
        }
        /// <summary>
        /// Checks the connection first and starts the interface only when the instrument is not
        /// reported connected. The Start step's own result is not used; the method returns a fresh
        /// connection check instead. instConnected starts false and VerifyInstrumentConnection
        /// writes it only on DoneSuccess, so a failed check also leads to a start attempt.
        /// </summary>
        public bool StartInstrumentInterface(SPACSettings ss)
        {
            bool instConnected = false;
            VerifyInstrumentConnection(ss, ref instConnected);
            if (!instConnected)
            {
                SetStep("Start Instrument Interface");
                SetColInstIdArg("Instrument's ID", ss.iip.instIdx.GetColl(), ss.iip.instIdx.GetInstIdx());
                SetBoolArg("Initialize at Startup", ss.iip.initializeAtStartUp);
                SetStringArg("Device IP Address (optional)", ss.iip.deviceIPAddress);
                SetIntegerArg("Interface Type (0=default)", ss.iip.interfaceType);
                SetBoolArg("Run in Simulation", ss.iip.runInSimulation);
                SetBoolArg("Allow Start w/o Init Requirements", ss.iip.allowStartWithoutInitRequirements);

                ExecuteStep();

                VerifyInstrumentConnection(ss, ref instConnected);
            }
            return instConnected;
        }
        public bool StopInstrumentInterface(SPACSettings ss)
        {
            // Starts true, so if the verification step fails or does not report DoneSuccess the
            // stop step is still attempted; only a confirmed disconnection returns early with
            // true.
            bool instConnected = true;
            VerifyInstrumentConnection(ss, ref instConnected);
            if (!instConnected)
            {
                return true;
            }
            SetStep("Stop Instrument Interface");
            SetColInstIdArg("Instrument's ID", ss.iip.instIdx.GetColl(), ss.iip.instIdx.GetInstIdx());
            return ExecuteStep();
        }
        /// <summary>
        /// Returns whether the verification step executed, not whether the instrument is connected.
        /// The connection state goes to instConnected, which is written only when the step reports
        /// DoneSuccess and otherwise keeps the caller's value.
        /// </summary>
        public bool VerifyInstrumentConnection(SPACSettings ss, ref bool instConnected)
        {
            SetStep("Verify Instrument Connection");
            SetColInstIdArg("Instrument's ID", ss.iip.instIdx.GetColl(), ss.iip.instIdx.GetInstIdx());
            bool success = ExecuteStep();
            if (success)
            {
                int stepResultVal = 0;
                GetMPStepResult(ref stepResultVal);
                if (stepResultVal == (int)MPStatus.DoneSuccess)
                {
                    GetBoolArg("Connected?", ref instConnected);
                }
            }
            return success;
        }
        /// <summary>
        /// Auto measurements a set of points.  Used specifically for disaggregation at this time so it does not return error messages
        /// If these are needed the code should be modified.
        /// </summary>
        /// <param name="ss">SA Settings</param>
        /// <param name="nom_ptgrp">Name of points group with nominal point in World</param>
        /// <param name="meas_ptgrp">Name of point for creation of Measured Point Group</param>
        public bool AutoMeasurePoints(SPACSettings ss, SA_CollObjectName nom_ptgrp, SA_CollObjectName meas_ptgrp)
        {
            // Starting at true means a verification that does not report DoneSuccess leaves
            // success true and skips StartInstrumentInterface; only a reported disconnection
            // triggers a start.
            bool success = true;
            VerifyInstrumentConnection(ss, ref success);
            if (!success)
            {
                success = StartInstrumentInterface(ss);
            }
            // Auto Measure
            SetStep("Auto Measure Points");
            SetColInstIdArg("Instrument ID", ss.iip.instIdx.GetColl(), ss.iip.instIdx.GetInstIdx());
            SetCollectionObjectNameArg("Reference Group Name", nom_ptgrp.GetCollName(), nom_ptgrp.GetObjName());
            SetCollectionObjectNameArg("Actuals Group Name (to be measured)", meas_ptgrp.GetCollName(), meas_ptgrp.GetObjName());
            SetBoolArg("Force use of existing group?", false);
            SetBoolArg("Show complete dialog?", false);
            // Waiting for completion with auto start and no dialogs lets the measurement run
            // unattended before ExecuteStep returns to the caller.
            SetBoolArg("Wait for Completion?", true);
            SetBoolArg("Auto Start?", true);
            // The returned value reflects only the Auto Measure step.
            return ExecuteStep();
        }

        /// <summary>
        /// Fits the measured group to the nominal group by moving the instrument, allowing all six
        /// rigid motions and no scale, with the RMS and maximum tolerances taken from ss. On
        /// success T receives the transform reported in the working frame. The RMS and maximum
        /// deviations overwrite ss.rmsResult and ss.maxResult, the same fields
        /// BestFitTransformationGroupToGroup and GetVectorGroupProperties write.
        /// </summary>
        public bool LocateInstrumentBestFitGroupToGroup(SPACSettings ss, SA_CollObjectName nom_ptgrp, SA_CollObjectName meas_ptgrp, ref Transform T)
        {
            SetStep("Locate Instrument (Best Fit - Group to Group)");
            SetCollectionObjectNameArg("Reference Group", nom_ptgrp.GetCollName(), nom_ptgrp.GetObjName());
            SetCollectionObjectNameArg("Corresponding Group", meas_ptgrp.GetCollName(), meas_ptgrp.GetObjName());
            SetBoolArg("Show Interface", false);
            SetDoubleArg("RMS Tolerance (0.0 for none)", ss.rmsTol);
            SetDoubleArg("Maximum Absolute Tolerance (0.0 for none)", ss.maxTol);
            SetBoolArg("Allow Scale", false);   // Scale should never be a factor here, as we have a laser tracker in SI
            SetBoolArg("Allow X", true);
            SetBoolArg("Allow Y", true);
            SetBoolArg("Allow Z", true);
            SetBoolArg("Allow Rx", true);
            SetBoolArg("Allow Ry", true);
            SetBoolArg("Allow Rz", true);
            SetBoolArg("Lock Degrees of Freedom", false);
            // Generating an event here is the main difference from
            // BestFitTransformationGroupToGroup, which sets this flag to false.
            SetBoolArg("Generate Event", true);
            SetFilePathArg("File Path for CSV Text Report (requires Show Interface = true)", "", false);

            bool success = ExecuteStep();

            if (success)
            {
                // Must be read before the next Get call so the status from GetMPStepResult still
                // belongs to this step.
                GetTransformInWorkingFromSA(ref T);
                Transform worldT = new Transform();
                double scale = 1;

                GetWorldTransformOptimumTransformFromSA(ref worldT, ref scale);

                GetDoubleArg("RMS Deviation", ref ss.rmsResult);
                GetDoubleArg("Maximum Absolute Deviation", ref ss.maxResult);
            }
            return success;
        }

        /// <summary>
        /// Uses the same arguments as LocateInstrumentBestFitGroupToGroup except that both
        /// tolerances are 0.0 and no event is generated; on success T and the two deviation fields
        /// in ss are filled the same way.
        /// </summary>
        public bool BestFitTransformationGroupToGroup(SPACSettings ss, SA_CollObjectName nom_ptgrp, SA_CollObjectName meas_ptgrp, ref Transform T)
        {
            SetStep("Best Fit Transformation - Group to Group");
            SetCollectionObjectNameArg("Reference Group", nom_ptgrp.GetCollName(), nom_ptgrp.GetObjName());
            SetCollectionObjectNameArg("Corresponding Group", meas_ptgrp.GetCollName(), meas_ptgrp.GetObjName());
            SetBoolArg("Show Interface", false);
            SetDoubleArg("RMS Tolerance (0.0 for none)", 0);    //  don't worry about fit/residual status at this level
            SetDoubleArg("Maximum Absolute Tolerance (0.0 for none)", 0);
            SetBoolArg("Allow Scale", false);
            SetBoolArg("Allow X", true);
            SetBoolArg("Allow Y", true);
            SetBoolArg("Allow Z", true);
            SetBoolArg("Allow Rx", true);
            SetBoolArg("Allow Ry", true);
            SetBoolArg("Allow Rz", true);
            SetBoolArg("Lock Degrees of Freedom", false);
            SetBoolArg("Generate Event", false);
            SetFilePathArg("File Path for CSV Text Report (requires Show Interface = true)", "", false);

            bool success = ExecuteStep();

            if (success)
            {
                GetTransformInWorkingFromSA(ref T);
                Transform worldT = new Transform();
                double scale = 1;

                GetWorldTransformOptimumTransformFromSA(ref worldT, ref scale);

                GetDoubleArg("RMS Deviation", ref ss.rmsResult);
                GetDoubleArg("Maximum Absolute Deviation", ref ss.maxResult);
            }
            return success;
        }

        /// <summary>
        /// Lists the instruments of collection coll; GetColInstRefListFromSA appends the IDs to
        /// instIdList after its own status check, so existing entries are kept.
        /// </summary>
        public bool MakeACollectionInstrumentRefList_ByType(string coll, ref List<string> instIdList)
        {
            SetStep("Make a Collection Instrument Reference List");
            SetStringArg("Collection", coll);
            bool success = ExecuteStep();
            if (success)
            {
                GetColInstRefListFromSA(ref instIdList);
            }
            return success;
        }

        /// <summary>
        /// Reads the list output of the step just executed. VariantWrapper(null) hands the SDK a
        /// by-reference VARIANT to fill. The returned COM array is walked from its lower to its
        /// upper bound because a SAFEARRAY need not start at zero, and each element is cast to
        /// string.
        /// </summary>
        private bool GetColInstRefListFromSA(ref List<string> instIdList)
        {
            object resultCollInstRefList = new VariantWrapper(null);
            bool success = GetColInstIdRefListArg("Resultant Collection Instrument Reference List", ref resultCollInstRefList);
            if (success)
            {
                int stepResultVal = 0;
                GetMPStepResult(ref stepResultVal);
                if (stepResultVal == (int)MPStatus.DoneSuccess)
                {
                    Array resultCollInstArray = (Array)resultCollInstRefList;
                    for (int i = resultCollInstArray.GetLowerBound(0); i <= resultCollInstArray.GetUpperBound(0); i++)
                    {
                        string resultString = (string)resultCollInstArray.GetValue(i);
                        instIdList.Add(resultString);
                    }
                }
            }
            return success;
        }
        private bool GetColInstIdxFromSA(ref SA_InstID inst)  // SA sets the collection and instrument name
        {
            // Fills inst's Coll and instIdx fields by reference from the step's result argument,
            // so both come from SA rather than from the caller.
            return (GetColInstIdArg("Instrument Added (result)", ref inst.Coll, ref inst.instIdx));
        }
        /// <summary>
        /// Same bound-to-bound walk as GetColInstRefListFromSA, applied to object names; results
        /// are appended to strList.
        /// </summary>
        private bool GetCollectionObjectRefListFromSA(ref List<string> strList)
        {
            object resultCollObjectRefList = new VariantWrapper(null);
            bool success = GetCollectionGroupNameRefListArg("Resultant Collection Object Name List", ref resultCollObjectRefList);
            if (success)
            {
                int stepResultVal = 0;
                GetMPStepResult(ref stepResultVal);
                if (stepResultVal == (int)MPStatus.DoneSuccess)
                {
                    Array resultCollObjectArray = (Array)resultCollObjectRefList;
                    for (int i = resultCollObjectArray.GetLowerBound(0); i <= resultCollObjectArray.GetUpperBound(0); i++)
                    {
                        string resultString = (string)resultCollObjectArray.GetValue(i);
                        strList.Add(resultString);
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Converts the name list to strings, wraps it for COM and passes T as a world-transform
        /// delta with unit scale. Building the list executes no step, so it can follow SetStep
        /// without disturbing the step's arguments.
        /// </summary>
        public bool TransformObjectsByDeltaWorldTransformOperator(SA_CollObjectNameList conl, Transform T)
        {
            object collObjList = null;
            // Make a Collection Object Reference List
            List<string> oLst = new List<string>();
            conl.GetStringList(ref oLst);
            SetStep("Transform Objects by Delta (World Transform Operator)");
            MakeRefObjectList(oLst, ref collObjList);
            SetCollectionObjectNameRefListArg("Objects to Transform", ref collObjList);

            // execute 
            double scale = 1;
            // C# picks the private SetWorldTransformArg(Transform, double) overload here, not the
            // base method with the (string, ref object, double) signature; that overload catches
            // COM exceptions and shows them in a message box.
            SetWorldTransformArg(T, scale);
            return ExecuteStep();
        }
        /// <summary>
        /// Same list handling as TransformObjectsByDeltaWorldTransformOperator, but T is applied as
        /// a delta about the working frame through the Delta Transform argument.
        /// </summary>
        public bool TransformObjectsByDeltaAboutWorkingTransformOperator(SA_CollObjectNameList conl, Transform T)
        {
            object collObjList = null;
            // Make a Collection Object Reference List
            List<string> oLst = new List<string>();
            conl.GetStringList(ref oLst);

            SetStep("Transform Objects by Delta (About Working Frame)");
            MakeRefObjectList(oLst, ref collObjList);
            SetCollectionObjectNameRefListArg("Objects to Transform", ref collObjList);
            SetDeltaTransformArg(T);
            return ExecuteStep();
        }
        /// <summary>
        /// Moves the instrument identified in ss by the delta T; any scale in T is not applied to
        /// the instrument.
        /// </summary>
        public bool TransformInstrumentByDelta(SPACSettings ss, Transform T)
        {
            // execute 
            SetStep("Transform Instrument by Delta");
            SetColInstIdArg("Instrument to Transform", ss.iip.instIdx.GetColl(), ss.iip.instIdx.GetInstIdx());
            SetDeltaTransformArg(T);
            SetBoolArg("Apply Scale from Transform to Instrument", false);
            return ExecuteStep();
        }

        /// <summary>
        /// Wraps the current T.T so the SDK receives a by-reference VARIANT. T.T is replaced by the
        /// returned double[,] only when the last step reported DoneSuccess; otherwise T keeps its
        /// matrix. The return value comes from the Get call, not from the step status.
        /// </summary>
        private bool GetTransformInWorkingFromSA(ref Transform T)
        {
            object xformObj = new VariantWrapper(T.T);
            bool success = GetTransformArg("Transform in Working", ref xformObj);
            if (success)
            {
                int stepResultVal = 0;
                GetMPStepResult(ref stepResultVal);
                if (stepResultVal == (int)MPStatus.DoneSuccess)
                {
                    T.T = (double[,])xformObj;
                }
            }
            return success;
        }
        /// <summary>
        /// Same as GetTransformInWorkingFromSA, but reads the output argument named Transform.
        /// </summary>
        private bool GetTransformFromSA(ref Transform T)
        {
            object xformObj = new VariantWrapper(T.T);
            bool success = GetTransformArg("Transform", ref xformObj);
            if (success)
            {
                int stepResultVal = 0;
                GetMPStepResult(ref stepResultVal);
                if (stepResultVal == (int)MPStatus.DoneSuccess)
                {
                    T.T = (double[,])xformObj;
                }
            }
            return success;
        }

        /// <summary>
        /// Reads the optimum world transform and its scale; s is passed straight through to the SDK
        /// call, while T.T changes only on DoneSuccess.
        /// </summary>
        private bool GetWorldTransformOptimumTransformFromSA(ref Transform T, ref double s)
        {
            object xformObj = new VariantWrapper(T.T);
            bool success = GetWorldTransformArg("Optimum Transform", ref xformObj, ref s);
            if (success)
            {
                int stepResultVal = 0;
                GetMPStepResult(ref stepResultVal);
                if (stepResultVal == (int)MPStatus.DoneSuccess)
                {
                    T.T = (double[,])xformObj;
                }
            }
            return success;
        }

        /// <summary>
        /// Runs the step for object o and then reads its transform; false comes back if either the
        /// step or the read fails, and T keeps its old matrix unless the status was DoneSuccess.
        /// </summary>
        public bool GetWorkingTransformOfObject(SA_CollObjectName o, ref Transform T)
        {
            SetStep("Get Working Transform of Object (Fixed XYZ)");
            SetCollectionObjectNameArg("Object Name", o.GetCollName(), o.GetObjName());
            bool success = ExecuteStep();
            if (success)
            {
                success = GetTransformFromSA(ref T);
            }
            return success;
        }

        /// <summary>
        /// All three setters wrap T.T in a VariantWrapper, catch any exception from the COM call,
        /// show it in a message box and return false instead of letting it propagate.
        /// </summary>
        private bool SetInputTransformArg(Transform T)
        {
            bool success = false;
            object xformObj = new VariantWrapper(T.T);
            try
            {
                success = this.SetTransformArg("Input Transform", ref xformObj);
            }
            catch (Exception e)
            {
                MessageBox.Show("Could not set the transform in SA: " + e.ToString());
            }
            return success;
        }
        /// <summary>
        /// Fills the Delta Transform argument used by both the object and the instrument delta
        /// steps.
        /// </summary>
        private bool SetDeltaTransformArg(Transform T)
        {
            bool success = false;
            object xformObj = new VariantWrapper(T.T);
            try
            {
                success = this.SetTransformArg("Delta Transform", ref xformObj);
            }
            catch (Exception e)
            {
                MessageBox.Show("Could not set the transform in SA: " + e.ToString());
            }
            return success;
        }
        /// <summary>
        /// Differs from the base SDK method of the same name only by signature, which keeps calls
        /// with a Transform and a scale routed here.
        /// </summary>
        private bool SetWorldTransformArg(Transform T, double scale)
        {
            bool success = false;
            object xformObj = new VariantWrapper(T.T);
            try
            {
                success = this.SetWorldTransformArg("Delta Transform", ref xformObj, scale);
            }
            catch (Exception e)
            {
                MessageBox.Show("Could not set the transform in SA: " + e.ToString());
            }
            return success;
        }


        /// <summary>
        /// SetStep must come before the input transform is set. If setting it fails, the step is
        /// not executed and false is returned. The six outputs are read only on DoneSuccess, so
        /// otherwise xyz and Rxyz keep the caller's values.
        /// </summary>
        public bool DecomposeTransformIntoDoublesEulerXYZ(Transform T, ref Vector3D xyz, ref Vector3D Rxyz)
        {
            // Decompose the transform using SA's transformation.
            SetStep("Decompose Transform into Doubles (Euler XYZ)");
            bool success = SetInputTransformArg(T);
            if (success)
            {
                success = ExecuteStep();
                if (success)
                {
                    int stepResultVal = 0;
                    GetMPStepResult(ref stepResultVal);
                    if (stepResultVal == (int)MPStatus.DoneSuccess)
                    {
                        GetDoubleArg("X", ref xyz.x);
                        GetDoubleArg("Y", ref xyz.y);
                        GetDoubleArg("Z", ref xyz.z);
                        GetDoubleArg("Euler Rx", ref Rxyz.x);
                        GetDoubleArg("Euler Ry", ref Rxyz.y);
                        GetDoubleArg("Euler Rz", ref Rxyz.z);
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Copies object s to the name d in one step; overwrite decides whether an existing d is
        /// replaced.
        /// </summary>
        public bool CopyObject(SA_CollObjectName s, SA_CollObjectName d, bool overwrite)
        {
            SetStep("Copy Object");
            SetCollectionObjectNameArg("Source Object", s.GetCollName(), s.GetObjName());
            SetCollectionObjectNameArg("New Object Name", d.GetCollName(), d.GetObjName());
            SetBoolArg("Overwrite if exists?", overwrite);
            return ExecuteStep();
        }

        /// <summary>
        /// Only the length unit from ss.units is set; other unit kinds are left as SA has them.
        /// </summary>
        public bool SetActiveUnits(SPACSettings ss)
        {
            SetStep("Set Active Units");
            SetDistanceUnitsArg("Length", ss.units.GetLengthUnit());
            return ExecuteStep();
        }

        /// <summary>
        /// Deletes all objects named in objsToDelete in a single step; the list itself is only
        /// read.
        /// </summary>
        public bool DeleteObjects(ref List<string> objsToDelete)
        {
            SetStep("Delete Objects");
            object collObjList = null;
            MakeRefObjectList(objsToDelete, ref collObjList);
            SetCollectionObjectNameRefListArg("Object Names", ref collObjList);

            return ExecuteStep();

        }

        /// <summary>
        /// Copies the names into an ArrayList, then into an object[] wrapped in VariantWrapper, so
        /// the SDK receives a by-reference VARIANT holding a string array. An empty list yields an
        /// empty array, and any earlier vObjList value is replaced.
        /// </summary>
        private void MakeRefObjectList(List<string> sLst, ref object vObjList)
        {
            ArrayList sList = new ArrayList();
            foreach (string s in sLst)
            {
                sList.Add(s);
            }
            vObjList = new VariantWrapper(sList.ToArray());
        }
        /// <summary>
        /// Builds the same wrapped array as MakeRefObjectList, for instrument ID strings.
        /// </summary>
        private void MakeInstList(List<string> iLst, ref object vInstList)
        {
            ArrayList sList = new ArrayList();
            foreach (string s in iLst)
            {
                sList.Add(s);
            }
            vInstList = new VariantWrapper(sList.ToArray());
        }

        /// <summary>
        /// Creates a report for the vector group named in ss and opens it. ExportQuickReportToPDF
        /// finds the report by the same ss.GetReportName(), so it has to run after this.
        /// </summary>
        public bool MakeQuickReport(SPACSettings ss)
        {
            SetStep("Quick Report");
            SetCollectionObjectNameArg("Item Name", "", ss.GetVectorGroupName());
            SetStringArg("Report Name (optional)", ss.GetReportName());
            SetBoolArg("Open Report?", true);
            return ExecuteStep();
        }
        /// <summary>
        /// Writes the report named by ss to the PDF path from ss without displaying it.
        /// </summary>
        public bool ExportQuickReportToPDF(SPACSettings ss)
        {
            SetStep("Output SA Report to PDF");
            SetCollectionObjectNameArg("Report Name", "", ss.GetReportName());
            SetFilePathArg("File Name", ss.GetQuickReportPDFFilePath(), false);
            SetBoolArg("Show PDF?", false);    // this is used to close SA afterwards
            return ExecuteStep();
        }

        /// <summary>
        /// On DoneSuccess copies sixteen statistics. The vector-specific ones go into ss.VG, while
        /// the maximum, standard deviation, average and RMS go into the general result fields of ss
        /// that the best-fit methods also write, so whichever runs last decides them. The return
        /// value reflects ExecuteStep alone.
        /// </summary>
        public bool GetVectorGroupProperties(SPACSettings ss)
        {
            SetStep("Get Vector Group Properties");
            SetCollectionObjectNameArg("Vector Group Name", "", ss.GetVectorGroupName());
            bool success = ExecuteStep();
            if (success)
            {
                int stepResultVal = 0;
                GetMPStepResult(ref stepResultVal);
                if (stepResultVal == (int)MPStatus.DoneSuccess)
                {
                    GetIntegerArg("Total Vectors", ref ss.VG.totVectors);
                    GetIntegerArg("Vectors In Tolerance", ref ss.VG.numVectorsInTol);
                    GetIntegerArg("Vectors Out Of Tolerance", ref ss.VG.numVectorsOutTol);
                    GetDoubleArg("% Vectors In Tolerance", ref ss.VG.percentVectorInTol);
                    GetDoubleArg("% Vectors Out Of Tolerance", ref ss.VG.percentVectorOutTol);
                    GetDoubleArg("Absolute Max Magnitude", ref ss.VG.absMaxMagResult);
                    GetDoubleArg("Absolute Min Magnitude", ref ss.VG.absMinMagResult);
                    GetDoubleArg("Max Magnitude", ref ss.maxResult);
                    GetDoubleArg("Min Magnitude", ref ss.VG.minMag);
                    GetDoubleArg("Standard Deviation", ref ss.stdevResult);
                    GetDoubleArg("Standard Deviation Mean Zero", ref ss.VG.stdevMeanZero);
                    GetDoubleArg("Avg Magnitude", ref ss.avgResult);
                    GetDoubleArg("Avg of Abs Magnitude", ref ss.VG.avgAbsMag);
                    GetDoubleArg("High Tolerance Value", ref ss.VG.highTolValue);
                    GetDoubleArg("Low Tolerance Value", ref ss.VG.lowTolValue);
                    GetDoubleArg("RMS Value", ref ss.rmsResult);
                }
            }
            return success;
        }


        /// <summary>
        /// These three overloads take a List&lt;string&gt; instead of a ref object, build the
        /// wrapped array and forward to the base method taking a ref object; C# selects them by
        /// argument type.
        /// </summary>
        void SetCollectionGroupNameRefListArg(string arg, List<string> objList)
        {
            object collObjList = null;
            MakeRefObjectList(objList, ref collObjList);
            SetCollectionGroupNameRefListArg(arg, ref collObjList);
        }
        void SetCollectionObjectNameRefListArg(string arg, List<string> objList)
        {
            object collObjList = null;
            MakeRefObjectList(objList, ref collObjList);
            SetCollectionObjectNameRefListArg(arg, ref collObjList);
        }
        void SetCollectionInstrumentRefListArg(string arg, List<string> instList)
        {
            object collInstList = null;
            MakeInstList(instList, ref collInstList);
            SetCollectionObjectNameRefListArg(arg, ref collInstList);
        }

        /// <summary>
        /// Queries surfaces in obj's collection before SetStep, because that query executes its own
        /// step and would replace this one's arguments. Every surface in that collection goes into
        /// the relationship, not only obj. Example: a point group object P1 and an object Skin give
        /// the name RelP1_Skin. A collection with no surfaces still runs the step, with an empty
        /// object list.
        /// </summary>
        public bool MakeGroupsToObjectsRelationship(SA_CollObjectName ptGrp, SA_CollObjectName obj) // currently only support one to one
        {
            List<string> ptGrpString = new List<string>();
            List<string> objString = new List<string>();
            ptGrpString.Add(ptGrp.GetCollObjName());
            SA_Type winType = new SA_Type();
            winType.SetType(SA_Type.TypeIdx.eSurface);    // all we care about is getting the single surface.
            bool success = MakeACollectionObjectNameRefList_ByType(obj.GetCollName(), winType, ref objString);
            if (success)
            {
                SetStep("Make Groups to Objects Relationship");
                SetCollectionObjectNameArg("Relationship Name", "", "Rel" + ptGrp.GetObjName() + "_" + obj.GetObjName());
                SetCollectionObjectNameRefListArg("Point Groups in Relationship", ptGrpString);
                SetCollectionObjectNameRefListArg("Objects in Relationship", objString);
                SetProjectionOptionsArg("Projection Options", "Object To Probe Vectors", false, false, 0.0, false, 0.0);
                SetBoolArg("Auto Update a Vector Group?", false);
                success = ExecuteStep();
            }
            return success;
        }

        /// <summary>
        /// Collects instrument IDs before SetStep for the same reason as
        /// MakeGroupsToObjectsRelationship, and a failed listing returns false without fitting. All
        /// seven flags passed to SetFitDofOptionsArg are true. On DoneSuccess, the read of the
        /// working-frame transform into T becomes the return value.
        /// </summary>
        public bool DoRelationshipFit(SA_CollObjectName ptGrp, ref Transform T)
        {
            List<string> ptGrpString = new List<string>();
            List<string> instString = new List<string>();
            ptGrpString.Add(ptGrp.GetCollObjName());
            bool success = MakeACollectionInstrumentRefList_ByType("A", ref instString);
            if (!success)
            {
                return success;
            }
            SetStep("Do Relationship Fit");
            SetCollectionNameArg("Collection Containing Relationships", "");
            SetCollectionObjectNameRefListArg("Objects to Move", ptGrpString);
            SetCollectionInstrumentRefListArg("Instruments to Move", instString);
            SetBoolArg("Perform 'Direct' Search", false);
            SetFitDofOptionsArg("Motion to allow", true, true, true, true, true, true, true);
            SetBoolArg("Use Fit Dialog", false);
            success = ExecuteStep();
            if (success)
            {
                int stepResultVal = 0;
                GetMPStepResult(ref stepResultVal);
                if (stepResultVal == (int)MPStatus.DoneSuccess)
                {
                    success = GetTransformInWorkingFromSA(ref T);
                }
            }

            return success;
        }

        /// <summary>
        /// Builds a system string holding the SA version and stores it in ss.SAVersion on
        /// DoneSuccess; GetSAVersionDate parses that string.
        /// </summary>
        public bool GetSAVersion(SPACSettings ss)
        {
            SetStep("Make a System String");
            SetSystemStringArg("String Content", "SA Version");
            SetStringArg("Format String (Optional)", "");

            bool success = ExecuteStep();
            if (success)
            {
                int stepResultVal = 0;
                GetMPStepResult(ref stepResultVal);
                if (stepResultVal == (int)MPStatus.DoneSuccess)
                {
                    GetStringArg("Resultant String", ref ss.SAVersion);
                }
            }
            return success;
        }
        /// <summary>
        /// Returns true and sets saVersionDate only when all three numbers parse and form a valid
        /// date; on any other path saVersionDate keeps its value and a message box shows the input
        /// string.
        /// </summary>
        public bool GetSAVersionDate(string saVersion, ref DateTime saVersionDate)
        {
            bool success = false;
            // Any parse or range error, such as a non-digit, a string too short for the substrings
            // or an invalid month, is swallowed by the empty catch and ends up in the message
            // below.
            try
            {
                // Finds the first space followed by 20 and keeps the text after the space; i > 0
                // rejects a match at the very start. For a tail of the form YYYY.MM.DD, p is 4,
                // the month comes from characters 5 to 6 and the day from 8 to 9, so exactly one
                // unchecked separator character is assumed between month and day.
                int i = saVersion.IndexOf(" 20");
                if (i > 0)
                {
                    string justDate = saVersion.Substring(i + 1);
                    int p = justDate.IndexOf('.');
                    if (p > 0)
                    {
                        int yr = Convert.ToInt32(justDate.Substring(0, p));
                        int m = Convert.ToInt32(justDate.Substring(p + 1, 2));
                        int d = Convert.ToInt32(justDate.Substring(p + 4, 2));
                        saVersionDate = new DateTime(yr, m, d);
                        success = true;
                    }
                }
            }
            catch
            {
            }
            if (!success)
            {
                string msg = "Could not read SA Version date from System String: " + saVersion;
                MessageBox.Show(msg);

            }

            return success;
        }
        /// <summary>
        /// Each variable setter names an SA variable through a string argument and assigns its
        /// value in a single step, returning ExecuteStep's result.
        /// </summary>
        public bool SetCollectionObjectRefListVariable(string vName, List<string> objNameList)
        {
            SetStep("Set Collection Object Ref List Variable");
            SetStringArg("Name", vName);
            SetCollectionObjectNameRefListArg("Value", objNameList);
            return ExecuteStep();
        }
        /// <summary>
        /// This overload passes only an object name; the next one passes both the collection and
        /// the object from an SA_CollObjectName.
        /// </summary>
        public bool SetCollectionObjectNameVariable(string vName, string objName)
        {
            SetStep("Set Collection Object Name Variable");
            SetStringArg("Name", vName);
            SetCollectionObjectNameArg("Value", "", objName);
            return ExecuteStep();
        }
        public bool SetCollectionObjectNameVariable(string vName, SA_CollObjectName objName)
        {
            SetStep("Set Collection Object Name Variable");
            SetStringArg("Name", vName);
            SetCollectionObjectNameArg("Value", objName.GetCollName(), objName.GetObjName());
            return ExecuteStep();
        }
        public bool SetStringVariable(string vName, string str)
        {
            SetStep("Set String Variable");
            SetStringArg("Name", vName);
            SetStringArg("Value", str);
            return ExecuteStep();
        }
        public bool SetDoubleVariable(string vName, double v)
        {
            SetStep("Set Double Variable");
            SetStringArg("Name", vName);
            SetDoubleArg("Value", v);
            return ExecuteStep();
        }

        /// <summary>
        /// Lists objects of type t in measptgrp's collection and, when any exist, sets measptgrp to
        /// the last name returned, so which object is chosen follows SA's list order. With no
        /// matching objects measptgrp is unchanged, and true still comes back if the listing step
        /// executed.
        /// </summary>
        public bool GetLastObjectInCollection(SPACSettings ss, SA_Type t, ref SA_CollObjectName measptgrp)
        {

            List<string> objNames = new List<string>();

            bool success = MakeACollectionObjectNameRefList_ByType(measptgrp.GetCollName(), t, ref objNames);
            if (success)
            {
                if (objNames.Count > 0)
                {
                    measptgrp.SetCollObjectNameType(objNames.ElementAt(objNames.Count - 1));
                }
            }
            return success;
        }
        /// <summary>
        /// Points instrument ii at the target given by collection, group and target name, with no
        /// HTML prompt file.
        /// </summary>
        public bool PointAtTarget(SA_TargetName tn, SA_InstID ii)
        {
            SetStep("Point At Target");
            SetColInstIdArg("Instrument ID", ii.GetColl(), ii.GetInstIdx());
            SetPointNameArg("Target ID", tn.GetCollName(), tn.GetGrpName(), tn.GetTargetName());
            SetFilePathArg("HTML Prompt File (optional)", "", false);

            return ExecuteStep();
        }
        /// <summary>
        /// Adds an instrument of the fixed type named in the argument and, on DoneSuccess, fills
        /// inst with the collection and index SA assigned; the return value reflects ExecuteStep
        /// only.
        /// </summary>
        public bool AddNewInstrument(ref SA_InstID inst)
        {
            SetStep("Add New Instrument");
            SetInstTypeNameArg("Instrument Type", "Leica AT960/930");   //notice local assumption.  can't set type with a partial list.
            bool success = ExecuteStep();
            if (success)
            {
                int stepResultVal = 0;
                GetMPStepResult(ref stepResultVal);
                if (stepResultVal == (int)MPStatus.DoneSuccess)
                {
                    GetColInstIdxFromSA(ref inst);
                }
            }
            return success;
        }
        /// <summary>
        /// Together with Get_ithCollectionName, supports walking collections by reading the count
        /// here and then asking for names by index; nColl is the count here but the index in the
        /// next method.
        /// </summary>
        public bool GetNumberOfCollection(ref int nColl)
        {
            SetStep("Get Number of Collections");
            bool success = ExecuteStep();
            if (success)
            {
                int stepResultVal = 0;
                GetMPStepResult(ref stepResultVal);
                if (stepResultVal == (int)MPStatus.DoneSuccess)
                {
                    GetIntegerArg("Total Count", ref nColl);
                }
            }
            return success;
        }
        /// <summary>
        /// sCollName is written only when the step reports DoneSuccess; otherwise it keeps the
        /// caller's value.
        /// </summary>
        public bool Get_ithCollectionName(int nColl, ref string sCollName)
        {
            SetStep("Get i-th Collection Name");
            SetIntegerArg("Collection Index", nColl);
            bool success = ExecuteStep();
            if (success)
            {
                int stepResultVal = 0;
                GetMPStepResult(ref stepResultVal);
                if (stepResultVal == (int)MPStatus.DoneSuccess)
                {
                    GetCollectionNameArg("Resultant Name", ref sCollName);
                }
            }
            return success;
        }
    }
}
