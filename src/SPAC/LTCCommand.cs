using System;
using System.Linq;
using System.Threading.Tasks;

namespace SPAC
{
    /// <summary>
    ///     Class <c>LTCCommand</c> provides the base class for the ISO 10360 Laser Tracker Commands
    /// </summary>
    public class LTCCommand
    {
        /// <summary>
        /// Matched as a substring of the incoming message in RunSATask.
        /// </summary>
        public string cmd; // base class command
        public string sentcmd; // msg sent of parent command
        public string response;// response to parent command
        public string status_log;// status of parent command for the log
        public bool InstConnected;
        /// <summary>
        /// Set only by LTCCommand_LSTA.
        /// </summary>
        public int subC = -1; // sub command code
        
        /// <summary>
        ///     Class <c>LTCCommand</c> constructor 
        /// </summary>
        public LTCCommand()
        {
            cmd = "!CLR";
            sentcmd = cmd; // cleare commands
            // Subclasses overwrite response in their constructors or in ltcCMD.
            response = "ACK -300";
            InstConnected = false;
            status_log = "";
        }

        /// <summary>
        ///     Function <c>ltcCMD</c> base class ltcCMD
        /// </summary>
        /// <param name="c">message sent</param>
        /// <param name="sa">sa object that controls the spatial analyzer</param>
        /// <returns>True if task is still busy</returns>
        public virtual async Task<bool> ltcCMD(string c, SPACSettings ss, SPACSA sa)
        {
            // RunSATask discards this return value. Callers read response and status_log instead.
            await Task.Delay(1);
            return sa.bRunning;
        }

        /// <summary>
        ///     Function <c>GetActionString</c> Finds the string that follows another in the
        ///     command string
        /// </summary>
        /// <param name="commandString">complete command string</param>
        /// <param name="actionS">token after which the sub string follows</param>
        /// <param name="subS">output sub string</param>
        /// <returns>True if string is found</returns>
        public bool GetActionString(string commandString, string actionS, ref string subS)
        {
            // For example, "!CMD EXE:M1M3" splits into "!CMD", "EXE" and "M1M3", so actionS "EXE"
            // yields "M1M3".
            string[] delimStr = new string[] { " ", ";", ":" };
            
            string[] tokens = commandString.Split(delimStr, StringSplitOptions.RemoveEmptyEntries);
            

            bool isFollowingToken = false;
            foreach (string token in tokens)
            {
                if (isFollowingToken)
                {
                    subS = token.Trim();
                    return true;
                }
                // The test is a substring test, so "?POS" matches actionS "POS". If the match is
                // the last token, the result is false and subS is left untouched.
                if (token.Contains(actionS))
                {
                    isFollowingToken = true;
                }
            }
            return false;
        }
    }
    
    #region --- CMD ---
    /// <summary>
    ///     Class <c>LTCCommand_CLER</c> Executes CLER Command to clear entered, measured, and
    ///     aligned points after a target crosses the laser beam and breaks the connection
    /// </summary>
    public class LTCCommand_CLER: LTCCommand
    {
        public LTCCommand_CLER()
        {
            cmd = "!CLER";
            response = "R";
        }

        /// <summary>
        ///     Function <c>ltcCMD</c> LTC CLER action method
        /// </summary>
        /// <param name="c">full CLER message</param>
        /// <param name="sa">sa object that controls the spatial analyzer</param>
        /// <returns>True if task is still busy</returns>
        public override async Task<bool> ltcCMD(string c, SPACSettings ss, SPACSA sa)
        {
            sentcmd = c;
            // Stays an error unless SA is connected and the instrument responds.
            response = "ERR -300";
            if (sa.connected)
            {
               // "EMP" is returned while IsMPRunning reports InProgress.
               if (sa.IsMPRunning() == SPACSA.MPStatus.InProgress)
                {
                    response = "EMP";
                }

                // The instrument check still runs when the reply is "EMP", but "EMP" takes
                // priority over "R".
                sa.VerifyInstrumentConnection(ss, ref InstConnected);

                if(InstConnected && response != "EMP")
                {
                    response = "R";
                }
            }
            
            await Task.Delay(1);
            status_log = response;
            // Also becomes the default reply RunSATask sends to later messages.
            ss.Status_msg = response;
            return sa.bRunning;
        }
    }
    /// <summary>
    ///     Class <c>LTCCommand_CMD</c> Execute command CMD to create transform to nominal
    /// </summary>
    public class LTCCommand_CMD : LTCCommand
    {
        private SA_CollObjectName nomptgrp;     // Nominal group Coll and Name
        private SA_CollObjectName measptgrp;    // Measured group Coll and Name
        private SA_CollObjectName nomFrameName; // Nominal Coll and Name
        private SA_CollObjectName measFrameName;// Moved Coll and Name
        private bool bM1M3LocateTracker;

        public LTCCommand_CMD()
        {
            cmd = "!CMD";
            response = "";
        }

        /// <summary>
        ///     Function <c>ltcCMD</c> CMD action
        /// </summary>
        /// <param name="c">full LTC command message</param>
        /// <param name="ss">SAC settings including groupIdx, InstrumentIdx, etc</param>
        /// <param name="sa">SPAC Spatial Analyzer object wrapper</param>
        /// <returns>True if task is still busy</returns>
        public override async Task<bool> ltcCMD(string c, SPACSettings ss, SPACSA sa)
        {
            sentcmd = c;
            response = "";
            // Reset on every run, because the same instance serves every CMD message.
            bM1M3LocateTracker = false;
            string valS = "";

            // Nothing is attempted unless a non-empty token follows "EXE".
            if (GetActionString(c, "EXE", ref valS) && (valS.Length > 0))
            {
                if (sa.connected && sa.IsMPRunning() != SPACSA.MPStatus.InProgress)
                {
                    // if not connected try to connect
                    bool bConnected = false;
                    sa.VerifyInstrumentConnection(ss, ref bConnected);
                    if (!bConnected)
                    {
                        // Starting the interface is tried only when the verification reports no
                        // instrument connection.
                        bConnected = sa.StartInstrumentInterface(ss);
                    }

                    if (!bConnected)
                    {
                        response = "LNC";
                        // Returns before measuring. The client has already received the ACK, so
                        // "LNC" is not sent to it.
                        return bConnected;
                    }

                    // While this command holds sa, other clients get "EMP" as their reply.
                    ss.Status_msg = "EMP";

                    SetGroupObjectNames(valS, ss);

                    bool successful = false;
                    successful = MeasurePointGroup(ss, sa);

                    // A nominal group whose name contains "M1M3" also moves the instrument in
                    // BestFitGroupsMoveFrame.
                    if (successful && nomptgrp.GetObjName().Contains("M1M3"))
                    {
                        bM1M3LocateTracker = true;
                    }

                    // Each step runs only if every earlier step succeeded.
                    if (successful)
                    {
                        successful = CreateMeasFrame(ss, sa);
                    }
                    if (successful)
                    {
                        successful = BestFitGroupsMoveFrame(ss, sa);
                    }
                }
            }
            await Task.Delay(1);
            return sa.bRunning;
        }

        /// <summary>
        ///     Function <c>SetObjectNames</c> create sa object names and collection names
        /// </summary>
        /// <param name="nomGrpName">Template name</param>
        /// <param name="ss">settings holding the integer idx of group</param>
        private void SetGroupObjectNames(string nomGrpName, SPACSettings ss)
        {
            // Point group names
            nomptgrp = new SA_CollObjectName("A", nomGrpName, SA_Type.TypeIdx.ePointGroup);
            // For example, group "M1M3" with groupIdx 2 gives measured group "M1M3_2" and frame
            // "FrameM1M3_2", both in collection "Meas_M1M3_2". The nominal "M1M3" and "FrameM1M3"
            // live in collection "A".
            string measurePointGroupName = nomGrpName + "_" + ss.groupIdx.ToString();
            // Frame names
            nomFrameName = new SA_CollObjectName("A", "Frame" + nomGrpName, SA_Type.TypeIdx.eFrame);
            measptgrp = new SA_CollObjectName("Meas_" + measurePointGroupName, measurePointGroupName, SA_Type.TypeIdx.ePointGroup);
            measFrameName = new SA_CollObjectName("Meas_"+ measurePointGroupName, "Frame" + measurePointGroupName, SA_Type.TypeIdx.eFrame);
        }

        /// <summary>
        ///     Function <c>MeasurePointGroup</c> Measure the targets of the nominal target group
        /// </summary>
        /// <returns>true if the measurement succeeded</returns>
        private bool MeasurePointGroup(SPACSettings ss, SPACSA sa)
        {
            bool successful = sa.AutoMeasurePoints(ss, nomptgrp, measptgrp);
            if(successful)
            {
                // for some reason on occasion SA does not create the Measured Point group
                // get the type for the measured pointgroup name. it could have collision-zone-32
                SA_Type objType = new SA_Type(SA_Type.TypeIdx.ePointGroup);
                // The lookup result is ignored. If it fails, measptgrp keeps the name computed in
                // SetGroupObjectNames.
                sa.GetLastObjectInCollection(ss, objType, ref measptgrp);

                status_log = "Meas " + measptgrp.GetCollObjName();
                return successful;
            }

            status_log = "Meas " + measptgrp.GetCollObjName() +  " failed.";
            // A failed measurement leaves an error status for later replies.
            ss.Status_msg = "ERR -300";
            return successful;
        }
        private bool CreateMeasFrame(SPACSettings ss, SPACSA sa)
        {
            // The measured frame starts as a copy of the nominal frame and is moved by the
            // best-fit transform afterwards.
            return sa.CopyObject(nomFrameName, measFrameName, false);
        }
        /// <summary>
        ///     Function <c>BestFitGroupsMoveFrame</c> Calculate the transform from the measured point group to the nominal point group.
        ///     Move the Measured Frame by this transform about its working transform. The instrument is also transformed
        ///     when the M1M3 Nominal Group is the target.
        /// </summary>
        private bool BestFitGroupsMoveFrame(SPACSettings ss, SPACSA sa)
        {
            Transform tr = new Transform();

            // Fits the measured group onto the nominal group. The resulting tr is applied to the
            // instrument and then to the measured frame.
            bool successful = sa.BestFitTransformationGroupToGroup(ss, measptgrp, nomptgrp, ref tr);
            
            if(successful)
            {
                if (bM1M3LocateTracker)
                {
                    // The instrument is moved before the frame. If the instrument move fails, the
                    // frame is not moved.
                    successful = sa.TransformInstrumentByDelta(ss, tr);
                }
                if (successful)
                {

                    SA_CollObjectNameList collObjectNameList = new SA_CollObjectNameList();
                    // Get the name of the frame for the Measured point group.
                    SA_Type objType = new SA_Type(SA_Type.TypeIdx.eFrame);

                    // The frame is looked up again, because the name SA actually gave the copy can
                    // differ from the requested one.
                    if (sa.GetLastObjectInCollection(ss, objType, ref measFrameName))
                    {

                        collObjectNameList.collObjNameRefList.Add(measFrameName);
                        sa.TransformObjectsByDeltaAboutWorkingTransformOperator(collObjectNameList, tr);
                        status_log = status_log + " Transformed " + measFrameName.GetCollObjName() ;
                    }
                    else
                    {
                        status_log = status_log + " Did not Transform " + measFrameName.GetCollObjName();
                        ss.Status_msg = "ERR -300";
                    }
                }
                else
                {
                    status_log = status_log + " Did not Transform Instrument " + ss.iip.instIdx.GetColl() + "::" + ss.iip.instIdx.GetInstIdx();
                    ss.Status_msg = "ERR -300";
                }
            }
            else
            {
                status_log = status_log + " Transform " + measFrameName.GetCollObjName() + " failed.";
                ss.Status_msg = "ERR -300";
            }
            return successful;
        }
    }
    #endregion
    #region --- ? ---
    /// <summary>
    ///     Class <c>LTCCommand_LSTA</c> is used to determine if SA is in LOCATE mode and not Measure
    /// </summary>
    public class LTCCommand_LSTA : LTCCommand
    {
        public enum eSubCom
        {
            eLNC = 1,
            eLON = 2,
            eLOFF = 3
        }
    
        public LTCCommand_LSTA()
        {
            cmd = "?LSTA";
            response = "LOFF";
            // Without a connected instrument, the reply is "LOFF".
            subC = (int)LTCCommand_LSTA.eSubCom.eLOFF;
            InstConnected = false;
        }
     
        /// <summary>
        ///     Function <c>ltcCMD</c> LSTA ? 
        /// </summary>
        /// <param name="c">message sent</param>
        /// <param name="sa">sa object that controls the spatial analyzer</param>
        /// <returns>True if task is still busy</returns>
        public override async Task<bool> ltcCMD(string c, SPACSettings ss, SPACSA sa)
        {
            if (sa.connected)
            {
                // These are reset only when SA is connected. Otherwise the reply left by the
                // previous call is returned.
                subC = (int)LTCCommand_LSTA.eSubCom.eLOFF;
                response = "LOFF";
                sa.VerifyInstrumentConnection(ss, ref InstConnected);

                if (InstConnected)
                {
                    subC = (int)LTCCommand_LSTA.eSubCom.eLON;
                    response = "LON";
                    status_log = response;
                }
            }

            await Task.Delay(1);
            status_log = response;
            return sa.bRunning;
        }
    }

    /// <summary>
    ///     Class <c>LTCCommand_POS</c> is used to return the position of the last measured frame
    /// </summary>
    public class LTCCommand_POS : LTCCommand
    {

        public LTCCommand_POS()
        {
            cmd = "?POS";
            response = "R";
        }

        /// <summary>
        ///     Function <c>ltcCMD</c> POS ? 
        /// </summary>
        /// <param name="c">message sent</param>
        /// <param name="ss">SAC settings including groupIdx</param>
        /// <param name="sa">sa object that controls the spatial analyzer</param>
        /// <returns>True if task is still busy</returns>
        public override async Task<bool> ltcCMD(string c, SPACSettings ss, SPACSA sa)
        {
            // Stays an error unless the frame is found and reported.
            response = "ERR -300";
            string GrpName = "";
            
            // GetActionString finds the point group name in the command
            if (GetActionString(c, "POS", ref GrpName))
            {
                // Make sure we have a group name and are connected to SA
                if ((GrpName.Length > 0) && (sa.connected) && (sa.IsMPRunning() != SPACSA.MPStatus.InProgress))
                {
                    // Built the same way LTCCommand_CMD names the measured frame. For example,
                    // "M1M3" with groupIdx 2 gives "FrameM1M3_2" in "Meas_M1M3_2".
                    String measFrameName = "Frame" + GrpName + "_" + ss.groupIdx.ToString();
                    // The collection in which the Measured frame exists
                    SA_CollObjectName measFrameCollObjName = new SA_CollObjectName("Meas_" + GrpName + "_" + ss.groupIdx.ToString(), measFrameName, SA_Type.TypeIdx.eFrame);
                    SA_Type objType = new SA_Type(SA_Type.TypeIdx.eFrame);

                    // Uses the last frame in the collection, so a frame SA renamed on creation is
                    // still found.
                    if (sa.GetLastObjectInCollection(ss, objType, ref measFrameCollObjName))
                    {
                        Transform workTr = new Transform();
                        sa.GetWorkingTransformOfObject(measFrameCollObjName, ref workTr);
                        // Writes the position into response, using the configured number of
                        // significant digits.
                        workTr.PositionReport(ref response, GrpName, ss.numSignificantDigits);
                    }
                    else
                    {
                        ss.Status_msg = "ERR -300";
                        response = "POS: NotFound";
                    }
                    await Task.Delay(1);
                }
        
                // Updated only when a group name token followed "POS".
                status_log = response;
            }

            return sa.bRunning;
        }
    }
    /// <summary>
    ///     Class <c>LTCCommand_STAT</c> is used to determine if SPAC Controller is in INIT Mode
    /// </summary>
    public class LTCCommand_STAT : LTCCommand
    {

        public LTCCommand_STAT()
        {
            cmd = "?STAT";
            response = "R";
        }

        /// <summary>
        ///     Function <c>ltcCMD</c> STAT ? 
        /// </summary>
        /// <param name="c">message sent</param>
        /// <param name="sa">sa object that controls the spatial analyzer</param>
        /// <returns>True if task is still busy</returns>
        public override async Task<bool> ltcCMD(string c, SPACSettings ss, SPACSA sa)
        {
            sentcmd = c;
            
            // If SA is not connected, Status_msg is returned unchanged.
            if (sa.connected)
            {
                // Check Tracker Connection Status
                sa.VerifyInstrumentConnection(ss, ref InstConnected);

                if (InstConnected)
                {
                    ss.Status_msg = "R";
                }
                else
                {
                    // "INIT" means SA is connected but the instrument is not.
                    ss.Status_msg = "INIT";
                }

                await Task.Delay(1);
            }
            // Status_msg is also the default reply RunSATask gives while busy, so a ?STAT sent
            // then returns it without running this.
            response = ss.Status_msg;
            status_log = response;
            return sa.bRunning;
        }
    }
    #endregion
}
