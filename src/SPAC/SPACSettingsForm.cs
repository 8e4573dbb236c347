namespace SPAC
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    ///     Class <c>SPACSettingsForm</c> is the dialog in which the user sets the settings that are
    ///     saved to the settings file.
    /// </summary>
    public partial class SPACSettingsForm : Form
    {
        public SPACSettingsForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        ///     Method <c>SetSPACSettingsForm</c> fills the controls with the settings
        /// </summary>
        /// <param name="ss">settings to show</param>
        public void SetSPACSettingsForm(SPACSettings ss)
        {
            Port_numericUpDown1.Value = ss.port;
            TemplateFileName_textBox1.Text = ss.TemplateFileName;
            InstColl_textBox1.Text = ss.iip.instIdx.Coll;
            InstIdx_numericUpDown1.Value = ss.iip.instIdx.instIdx;
            InitializeAtStartUp_checkBox1.Checked = ss.iip.initializeAtStartUp;
            DeviceIPAddress_textBox1.Text = ss.iip.deviceIPAddress;
            InterfaceType_numericUpDown1.Value = ss.iip.interfaceType;
            RunInSimulation_checkBox1.Checked = ss.iip.runInSimulation;
            AllowStartWithoutInit_checkBox1.Checked = ss.iip.allowStartWithoutInitRequirements;
            NumSignificantDigits_numericUpDown1.Value = ss.numSignificantDigits;
        }

        /// <summary>
        ///     Method <c>GetSPACSettingsForm</c> takes the values of the controls back into the settings
        /// </summary>
        /// <param name="ss">settings to set</param>
        public void GetSPACSettingsForm(ref SPACSettings ss)
        {
            ss.port = (int)Port_numericUpDown1.Value;
            ss.TemplateFileName = TemplateFileName_textBox1.Text;
            ss.iip.instIdx.Coll = InstColl_textBox1.Text;
            ss.iip.instIdx.instIdx = (int)InstIdx_numericUpDown1.Value;
            ss.iip.initializeAtStartUp = InitializeAtStartUp_checkBox1.Checked;
            ss.iip.deviceIPAddress = DeviceIPAddress_textBox1.Text;
            ss.iip.interfaceType = (int)InterfaceType_numericUpDown1.Value;
            ss.iip.runInSimulation = RunInSimulation_checkBox1.Checked;
            ss.iip.allowStartWithoutInitRequirements = AllowStartWithoutInit_checkBox1.Checked;
            ss.numSignificantDigits = (int)NumSignificantDigits_numericUpDown1.Value;
        }
    }
}
