namespace SPAC
{
    using System;

    /// <summary>
    ///     Class <c>SPACSettings</c> holds the settings that are saved to the settings file, and the
    ///     results that SA hands back.
    /// </summary>
    [Serializable]
    public class SPACSettings
    {
        public int port = 10000;                        // port on which LTC clients connect
        public string SettingsFileName = "SPACSettings.bin";
        public string TemplateFileName = "";
        public int groupIdx = 0;
        public string Status_msg = "INIT";              // answer to a message before any ?STAT
        public int numSignificantDigits = 3;

        public SA_InstrumentInterfaceParameters iip = new SA_InstrumentInterfaceParameters();

        public double rmsTol;
        public double maxTol;
        public double rmsResult;
        public double maxResult;
        public double stdevResult;
        public double avgResult;
        public string SAVersion = "";

        public SA_VectorGroupResults VG = new SA_VectorGroupResults();
        public SA_Units units = new SA_Units();

        public string SAJobName = "SPAC.xit64";
        public string VectorGroupName = "Vectors";
        public string ReportName = "SPAC Report";
        public string QuickReportPDFFilePath = "SPAC Report.pdf";

        public string GetSAJobName()
        {
            return SAJobName;
        }

        public string GetVectorGroupName()
        {
            return VectorGroupName;
        }

        public string GetReportName()
        {
            return ReportName;
        }

        public string GetQuickReportPDFFilePath()
        {
            return QuickReportPDFFilePath;
        }
    }

    /// <summary>
    ///     Class <c>SA_InstrumentInterfaceParameters</c> the arguments of SA's "Start Instrument Interface"
    /// </summary>
    [Serializable]
    public class SA_InstrumentInterfaceParameters
    {
        public SA_InstID instIdx = new SA_InstID { Coll = "A", instIdx = 0 };
        public bool initializeAtStartUp;
        public string deviceIPAddress = "";
        public int interfaceType = 0;
        public bool runInSimulation = false;
        public bool allowStartWithoutInitRequirements;
    }

    /// <summary>
    ///     Class <c>SA_VectorGroupResults</c> the results of SA's "Get Vector Group Properties"
    /// </summary>
    [Serializable]
    public class SA_VectorGroupResults
    {
        public int totVectors;
        public int numVectorsInTol;
        public int numVectorsOutTol;
        public double percentVectorInTol;
        public double percentVectorOutTol;
        public double absMaxMagResult;
        public double absMinMagResult;
        public double minMag;
        public double stdevMeanZero;
        public double avgAbsMag;
        public double highTolValue;
        public double lowTolValue;
    }

    /// <summary>
    ///     Class <c>SA_Units</c> the units that SA is set to
    /// </summary>
    [Serializable]
    public class SA_Units
    {
        public string lengthUnit = "Millimeters";

        public string GetLengthUnit()
        {
            return lengthUnit;
        }
    }
}
