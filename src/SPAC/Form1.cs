namespace SPAC
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Text;
    using System.Windows.Forms;
    using System.Threading;
    using System.Diagnostics;
    using System.Threading.Tasks;
	using Microsoft.Win32;

    /// <summary>
    ///     Class <c>Form1</c> is the main form of this program. It controls the display along with
    ///     routine calls to configure parameters and set log file names and options.
    /// </summary>
    public partial class Form1 : Form
    {
        /// <summary>
        /// Created in SetupListener, but it only starts accepting connections in Form1_Load, after
        /// the SA startup and connection attempts.
        /// </summary>
        private Listener listener;

        /// <summary>
        /// Replaced as a whole by LoadSPACSettingFromFile. Before that, its default instance
        /// supplies the SettingsFileName used to find the file.
        /// </summary>
        public SPACSettings spacSettings = new SPACSettings();
        /// <summary>
        /// Shared by every command task. bRunning is the busy flag: while it is set, RunSATask runs
        /// no command and just replies with Status_msg.
        /// </summary>
        public static SPACSA sa = null;

        /// <summary>
        /// Order matters: RunSATask runs only the first command whose cmd text is contained in the
        /// message.
        /// </summary>
        private List<LTCCommand> ltc = new List<LTCCommand>();

        /// <summary>
        ///     Delegate <c>SetTextCallback</c> handles the updating of the GUI comm log from a thread
        ///     other than the one that created the form.
        /// </summary>
        private delegate void SetTextCallback(string text);

        /// <summary>
        ///     Class <c>SettingsBinder</c> limits the types read from the settings file to this
        ///     program's own types and the base library.
        /// </summary>
        private sealed class SettingsBinder : SerializationBinder
        {
            /// <summary>
            /// Any assembly other than this program's own or mscorlib is rejected. Returning null
            /// leaves the formatter to resolve an accepted type in its usual way.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Reduces the full assembly display name to its simple name, so the version and
                // key parts do not affect the comparison.
                string shortName = new System.Reflection.AssemblyName(assemblyName).Name;
                if (shortName != typeof(Form1).Assembly.GetName().Name && shortName != "mscorlib")
                {
                    throw new SerializationException("Unexpected type in settings file: " + typeName);
                }
                return null;
            }
        }

        /// <summary>
        ///     Function <c>Form1</c> is the constructor. Method <c>InitializeComponent()</c> in file
        ///     "Form1.Designer.cs" is called here to setup the display. A new listener and sa object
        ///     are declared, and the listener is setup for tracking requests from the controller.
        /// </summary>
        public Form1()
        {
            // Must run first, because later steps write to controls.
            this.InitializeComponent();
            
            loadLTCCommandList();

            // Ends any SDK process that is still running before this instance connects to SA.
            KillExistingSASDK();
            // Must come before SetupListener, which reads the port from the loaded settings.
            this.LoadSPACSettingFromFile();

            sa = new SPACSA();
            // Starts not busy, so the first incoming command is accepted.
            sa.bRunning = false;

            this.SetupListener();
        }

        private void SetupListener()
        {
            this.listener = new Listener(this.spacSettings.port);
            this.listener.SocketAccepted += this.listener_SocketAccepted;
        }
        /// <summary>
        ///     Method <c>Form1_Load</c> determines the IP address of this computer and populates the
        ///     text box. SA is started if not already running, and after connecting the template
        ///     file named in the settings is opened.
        /// </summary>
        /// <param name="sender">standard event handler</param>
        /// <param name="e"></param>
        private void Form1_Load(object sender, EventArgs e)
        {
            // If several IPv4 addresses exist, the last one wins. With none, the box stays empty.
            foreach (IPAddress ipadr in Dns.GetHostAddresses(Dns.GetHostName()))
            {
                if (ipadr.AddressFamily == AddressFamily.InterNetwork)
                {
                    this.ServerIPtextBox1.Text = ipadr.ToString();
                }
            }

            // ConnectToSA is tried only when an SA process was found.
            if (StartSA())
            {
                ConnectToSA();
            }

            // The template is opened only on a live connection, because it goes through sa.
            if (sa.connected)
            {
                this.OpenSATemplateFile();
            }

            // Listening starts whatever the outcome of the SA steps, so clients can connect even
            // when SA is unavailable.
            this.listener.Start();

            this.configureFormControls();
        }
        /// <summary>
        ///     Method <c>listener_SocketAccepted</c>  callback function that is called when a command 
        ///     is initiated by an LTC Client. Msg received is parsed and an action is determined.
        /// </summary>
        /// <param name="e">passed socket from LTC Client</param>
        private void listener_SocketAccepted(Socket e)
        {
            Client client = new Client(e);
            client.Received += this.client_Received;
            client.Disconnected += this.client_Disconnected;
            
            // Invoke moves the list update onto the UI thread and blocks the listener's callback
            // until it is done.
            Invoke(new MethodInvoker(() =>
            {
                ListViewItem I = new ListViewItem();
                I.Text = client.EndPoint.ToString();
                I.SubItems.Add(client.ID);
                // Placeholders for Last Message and Last Received Time until the first message
                // arrives.
                I.SubItems.Add("XX");
                I.SubItems.Add("XX");
                // The Client in Tag is how the receive and disconnect handlers find this row, by
                // comparing IDs.
                I.Tag = client;
                lstClients.Items.Add(I);
            }));
        }
        /// <summary>
        ///     Method <c>client_Disconnected</c> disconnects LTC Client at end of an action
        /// </summary>
        /// <param name="sender">LTC Client</param>
        private void client_Disconnected(Client sender)
        {
            Invoke(new MethodInvoker(() =>
            {
                // Only the first row with a matching ID is removed.
                for (int i = 0; i < this.lstClients.Items.Count; i++)
                {
                    if ((this.lstClients.Items[i].Tag as Client).ID == sender.ID)
                    {
                        this.lstClients.Items.RemoveAt(i);
                        break;
                    }
                }
            }));
        }
        /// <summary>
        ///     Method <c>client_Received</c> handles the data received by the client. This callback happens when a message 
        ///     is received and data is ready to be processed by the Form controller
        /// </summary>
        /// <param name="sender">LTC client that has data ready to be processed</param>
        /// <param name="data">LTC message data received from client</param>
        private void client_Received(Client sender, byte[] data)
        {
            Invoke(new MethodInvoker(() =>
            {
                // If no row matches the sender, no task is started and the message is dropped.
                for (int i = 0; i < this.lstClients.Items.Count; i++)
                {
                    if ((this.lstClients.Items[i].Tag as Client).ID == sender.ID)
                    {
                        this.lstClients.Items[i].SubItems[2].Text = Encoding.Default.GetString(data);
                        this.lstClients.Items[i].SubItems[3].Text = DateTime.Now.ToString();
                        // The SA work runs off the UI thread, so the Invoke above returns at once
                        // and the form stays responsive.
                        Task toDo = new Task(() => RunSATask(data, sender));
                        toDo.Start();
                        break;
                    }
                }
            }));
        }
        /// <summary>
        ///     Function <c>RunSATask</c> This function is run in a task thread so as to not block the main form thread while waiting for a command
        ///     to finish e.g., copy object, transform object, save project file. When finished the action and status responses are returned to the LTC client.
        /// </summary>
        /// <param name="data">LTC message sent by LTC Client</param>
        /// <param name="sender">LTC client that will process the response from SA</param>
        private async void RunSATask(byte[] data, Client sender)
        {
            // The task works on its own copy of the received buffer.
            byte[] bytes = new byte[data.Length];
            Array.Copy(data, bytes, bytes.Length);
            
            //Convert data to string
            string msg = Encoding.ASCII.GetString(bytes).Trim();

            // This is the reply when SA is busy or no command matches.
            string response_msg = spacSettings.Status_msg;
            string status_log = "";
            bool bCMD = false;

            if (!sa.bRunning)
            {
                // select command from list
                foreach (LTCCommand com in ltc)
                {
                    // Matching is by substring. For example, "!CMD EXE M1M3" matches "!CMD", and a
                    // message holding two command tokens runs only the earlier one in list order.
                    if (msg.Contains(com.cmd))
                    {
                        // Any message containing "CMD" is acknowledged at once with "ACK 300". Its
                        // final outcome goes only to the comm log, not back to the client.
                        if (msg.Contains("CMD"))
                        {
                            // ack ltc client that message received and this task is running
                            bCMD = true;
                            ResponseToLTC(msg, "ACK 300", sender);
                        }
                        // Set before the await, so messages that arrive during a long command get
                        // Status_msg instead of starting a second command.
                        sa.bRunning = true;
                        try
                        {
                            // An exception is only logged. The reply still comes from whatever the
                            // command left in response and status_log.
                            await com.ltcCMD(msg, this.spacSettings, sa);
                        }
                        catch (Exception ex)
                        {
                            SetText("Task error: " + ex.Message.ToString());
                        }
                        response_msg = com.response;
                        status_log = com.status_log;

                        // Cleared after every matched command, whether it succeeded or threw.
                        sa.bRunning = false;
                        break;
                    }
                }
            }
            // Messages that were not CMD get their reply here; CMD messages were already
            // acknowledged.
            if (!bCMD)
            {
                ResponseToLTC(msg, response_msg, sender);
            }
            else
            {
                SetText("Status: " + status_log);
            }
        }
        /// <summary>
        ///     Method <c>ResponseToLTC</c> Sends a response and starts next communication. 
        /// </summary>
        /// <param name="msg">received message</param>
        /// <param name="response_msg">response to be sent back to LTC</param>
        /// <param name="sender">LTC client</param>
        private void ResponseToLTC(string msg, string response_msg, Client sender)
        {
            try
            {
                // If the socket has closed, nothing is sent and nothing is logged.
                if (sender.sck.Connected)
                {
                    
                    //Append an \r\n to the command string and convert to bytes
                    byte[] bytes = Encoding.ASCII.GetBytes(response_msg + "\r\n");
                    
                    //Begin the sending process, passing it the current sender's sck Socket and callback function
                    sender.sck.BeginSend(bytes, 0, bytes.Length, SocketFlags.None, sender.SendCallback, sender.sck);
                    
                    SetText("Message Received: " + msg);
                    // The timestamp is in UTC.
                    SetText(DateTime.Now.ToUniversalTime() + " Response: " + response_msg);
                }
            }
            catch (SocketException ex1)
            {
                SetText("Socket send error: " + ex1.Message.ToString());
            }
        }
        private void updateUI(string s)
        {
            Func<int> del = delegate ()
            {
                CommLogListBox.Items.Add(s);
                if (CommLogListBox.SelectedIndex == 0)
                {
                    CommLogListBox.TopIndex = CommLogListBox.Items.Count - 1;
                }
                return 0;
            };
            this.Invoke(del);
        }
        /// <summary>
        ///     Method <c>SetText</c> Thread safe method to add common log entries to listbox
        /// </summary>
        /// <param name="text">string to add to list</param>
        private void SetText(String text)
        {

            // InvokeRequired required compares the thread ID of the
            // calling thread to the thread ID of the creating thread.
            // If these threads are different, it returns true.
            if (CommLogListBox.InvokeRequired)
            {
                // Calls itself again on the UI thread, where InvokeRequired is false.
                SetTextCallback d = new SetTextCallback(SetText);
                this.Invoke(d, new object[] { text});
            }
            else
            {
                CommLogListBox.Items.Add(text);
                // Scrolls to the newest entry only when nothing is selected. CommLogListBox_Leave
                // clears the selection so that scrolling resumes.
                if (CommLogListBox.SelectedIndex == -1)
                {
                    CommLogListBox.TopIndex = CommLogListBox.Items.Count - 1;
                }
            }
        }
        /// <summary>
        ///     Function <c>LoadSPACSettingFromFile</c> loads the settings from the settings file
        /// </summary>
        private void LoadSPACSettingFromFile()
        {
            // On first run the defaults are written, so the file always exists before it is read.
            if (!File.Exists(spacSettings.SettingsFileName))
            {
                SaveSPACSettingsToFile();
            }
            // Open the file in which the list will be saved.
            IFormatter formatter = new BinaryFormatter();
            // Restricts which types the settings file may create.
            formatter.Binder = new SettingsBinder();
            Stream readStream = new FileStream(spacSettings.SettingsFileName,
                           FileMode.Open, FileAccess.Read, FileShare.Read);
            
            //read the list from the file
            try
            {
                // On any failure the current defaults stay in use and the user is told.
                spacSettings = (SPACSettings)formatter.Deserialize(readStream);
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Could not Load SPAC Setting from this file: " + spacSettings.SettingsFileName);
            }

            // Reached on both paths, because the catch absorbs every exception.
            readStream.Close();
        }

        private void SpacSettings_button1_Click(object sender, EventArgs e)
        {
            SPACSettingsForm SettingsForm = new SPACSettingsForm();
            // Kept so the name can be restored if the newly chosen template fails to open.
            string prior_template = spacSettings.TemplateFileName;
            SettingsForm.SetSPACSettingsForm(spacSettings);
            if (SettingsForm.ShowDialog() == DialogResult.OK)
            {
                // Passed by ref, so the dialog can write its values back into spacSettings.
                SettingsForm.GetSPACSettingsForm(ref spacSettings);
                SaveSPACSettingsToFile();

                // is there a new tempalte file. if so attempt to open
                if ((prior_template != spacSettings.TemplateFileName) && !(sa.OpenSATemplateFile(spacSettings.TemplateFileName)))
                {
                    // Reached only when the name changed and opening failed. The in-memory name
                    // goes back to the previous template.
                    System.Windows.Forms.MessageBox.Show("Could not open " + spacSettings.TemplateFileName + ". Restored prior template name");
                    spacSettings.TemplateFileName = prior_template;
                }
            }

        }
        /// <summary>
        ///     Method <c>SaveSPACSettingsToFile</c> saves the option settings to file
        /// </summary>
        private void SaveSPACSettingsToFile()
        {
            // Open/Creat the file in which the list will be saved.
            IFormatter formatter = new BinaryFormatter();
            // FileMode.Create truncates an existing file, so every save rewrites it completely.
            Stream writeStream = new FileStream(spacSettings.SettingsFileName,
                                         FileMode.Create, FileAccess.Write, FileShare.None);

            formatter.Serialize(writeStream, spacSettings);
            writeStream.Close();
        }
        /// <summary>
        ///     Method <c>OpenSATemplateFile</c> SA project is opened to resore transforms and last
        ///     measurements
        /// </summary>
        private void OpenSATemplateFile()
        {
            string templateFile = "Loaded SA Template file: " + spacSettings.TemplateFileName;
            if (!(sa.OpenSATemplateFile(spacSettings.TemplateFileName)))
            {
                templateFile = "Could not load SA Template file: " + spacSettings.TemplateFileName;
                System.Windows.Forms.MessageBox.Show(templateFile);
            }
            
            // Runs on the UI thread from Form1_Load, so the log is updated directly rather than
            // through SetText.
            CommLogListBox.Items.Add(templateFile);
        }

        /// <summary>
        ///     Method <c>loadLTCCommandList</c> provides a list of LTC commands that are serviced
        /// </summary>
        private void loadLTCCommandList()
        {
            // Add order sets the matching priority in RunSATask.
            LTCCommand_CMD xCom = new LTCCommand_CMD();
            ltc.Add(xCom);

            LTCCommand_STAT sCom = new LTCCommand_STAT();
            ltc.Add(sCom);

            LTCCommand_LSTA lCom = new LTCCommand_LSTA();
            ltc.Add(lCom);

            LTCCommand_POS pCom = new LTCCommand_POS();
            ltc.Add(pCom);

            LTCCommand_CLER cCom = new LTCCommand_CLER();
            ltc.Add(cCom);
        }

        /// <summary>
        ///     Method <c>configureFormControls</c> form element colors and values depending on
        ///     successfull connections
        /// </summary>
        private void configureFormControls()
        {
            // Assumes the connected state, then switches to the disconnected look below if sa is
            // not connected.
            string connectToSAS = "Connected to SA";
            ConnectedToSA_textBox1.BackColor = Color.LightGreen;
            BringToFront();

            if (!sa.connected)
            {
                connectToSAS = "Not Connected to SA";
                ConnectedToSA_textBox1.BackColor = Color.LightGray;
            }
            ConnectedToSA_textBox1.Text = connectToSAS;
            // Connecting is only offered while disconnected.
            ConnectToSA_button1.Enabled = !sa.connected;

            GroupIdx_textBox1.Text = spacSettings.groupIdx.ToString();
        }

        private void ConnectToSA_button1_Click(object sender, EventArgs e)
        {
            ConnectToSA();
        }

        private void StartInstrumentInterface_button1_Click(object sender, EventArgs e)
        {
            string msgOut = "Instrument Connected";
            bool successful = false;
            // The instrument interface is not started while a command holds sa. In that case the
            // button shows the failure text.
            if (!sa.bRunning)
            {
                successful = sa.StartInstrumentInterface(spacSettings);
            }

            if (!successful)
            {
                msgOut = "Start Instrument Interface";
            }
  
            StartInstrumentInterface_button1.Text = msgOut;
        }
        /// <summary>
        ///     Function <c>StartSA</c> Determines if SA is running and if not, starts it, then 
        ///     queries until the SA process is found.
        /// </summary>
        /// <returns>true id SA is running</returns>
        private bool StartSA()
        {
            string SAPath = "";
            // Without the registry path the form closes. Returning false makes Form1_Load skip
            // connecting.
            if (!GetApplicationPath(ref SAPath))
            {
                System.Windows.Forms.MessageBox.Show("Could not find SA installed on this computer");
                this.DialogResult = DialogResult.OK;
                this.Close();
                return false;
            }

            if (!IsSARunning())
            {
                System.Diagnostics.Process.Start(SAPath);
                // These sleeps block the UI thread. The worst case is 4 s after launch plus 5
                // checks × 2 s = 14 s. If SA is already running, the first check returns at once.
                Thread.Sleep(4000);
            }
            bool bRunning = false;
            for (int i = 0; i < 5; i++)
            {
                bRunning = IsSARunning();
                if (bRunning)
                {
                    break;
                }
                Thread.Sleep(2000);
            }

            return bRunning;
        }
        /// <summary>
        ///     Function <c>GetAplication</c> Gets the application path from the registry.
        /// </summary>
        /// <param name="ExePath">return value provides the EXE Path to SA in C:\programFiles\New...</param>
        /// <returns>true if SA is install on this computer. otherwise false</returns>
        public bool GetApplicationPath(ref string ExePath)
        {
            try
            {
                // The SA executable path is read from the "EXE Path" value under this key.
                string KeySAPath = @"HKEY_CURRENT_USER\SOFTWARE\New River Kinematics\Spatial Analyzer\Log";

                // GetValue gives null both when the key is missing and when the value is missing,
                // so both cases report "not installed".
                ExePath = (string)Registry.GetValue(KeySAPath, "EXE Path", null);
                if (ExePath == null)
                {
                    return false;
                }
            }
            catch (NullReferenceException)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        ///     Function <c>IsSARunning</c>Determines if SA is running
        /// </summary>
        /// <returns>true if SA is running otherwise, false</returns>
        public bool IsSARunning()
        {
            bool sARunning = false;
            Process[] allProcesses = System.Diagnostics.Process.GetProcesses(".");
            foreach (Process myProcess in allProcesses)
            {
                try
                {
                    string procName = myProcess.ProcessName.ToLower();
                    // Any process whose name contains "spatia" counts as SA, except the SDK
                    // process, whose name would match as well.
                    if(procName.Contains("spatia") && !procName.Contains("spatialanalyzersdk"))
                    {
                        sARunning = true;
                        break;
                    }
                }
                catch (Exception ex)
                {
                    // A process that cannot be read is reported, and the scan continues with the
                    // rest.
                    System.Windows.Forms.MessageBox.Show(ex.Message.ToString());
                }
            }
            return sARunning;
        }
        /// <summary>
        ///     Function <c>KillExistingSASDK</c> kill any previously running instances of SASDK
        /// </summary>
        public void KillExistingSASDK()
        {
            Process[] allProcesses = System.Diagnostics.Process.GetProcesses(".");
            foreach (Process myProcess in allProcesses)
            {
                try
                {
                    string procName = myProcess.ProcessName.ToLower(); 
                    
                    if (procName.Contains("spatialanalyzersdk"))
                        myProcess.Kill();
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message.ToString());
                }
            }
        }        
        /// <summary>
        ///     Function <c>ConnectToSA</c> Connects to instance of spatial analyzer
        /// </summary>
        /// <returns>true if connected to SA</returns>
        private bool ConnectToSA()
        {
            if ((sa != null) && !sa.ConnectToSA())
            {
                System.Windows.Forms.MessageBox.Show("Could not connect to SA. Start SA, then select 'Connect to SA'");
            }

            // The controls are refreshed whether or not the connection worked.
            configureFormControls();
            return (sa.connected);
        }

        private void onlyNumeric(KeyPressEventArgs e)
        {
            // make sure we have a number
            if ((!char.IsNumber(e.KeyChar)) && (e.KeyChar != '.') && e.KeyChar != '-')
            {
                e.Handled = (e.KeyChar == '\b') ? (false) : (true);
            }
        }

        /// <summary>
        /// Only digits and backspace get through; every other key is swallowed.
        /// </summary>
        private void onlyUnsignedInteger(KeyPressEventArgs e)
        {
            // make sure we have unsigned integer
            if (!char.IsNumber(e.KeyChar))
            {
                e.Handled = (e.KeyChar == '\b') ? (false) : (true);
            }
        }
 
        private void GroupIdx_textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            onlyUnsignedInteger(e);
        }

        private void GroupIdx_textBox1_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // An empty box leaves groupIdx unchanged.
                if (GroupIdx_textBox1.Text.Length > 0)
                {
                    // Text that does not parse, such as a value over 2147483647 or pasted text,
                    // throws and is caught below, leaving groupIdx unchanged. The new value is
                    // held in memory only; it is not written to the settings file here.
                    spacSettings.groupIdx = Convert.ToInt32(GroupIdx_textBox1.Text);
                }
            }
            catch(Exception ex)
            {
                // Goes to the console, not to the comm log.
                Console.WriteLine("Enter integer for Group Idx: " + ex.Message.ToString());
            }
        }

        private void Clear_button1_Click(object sender, EventArgs e)
        {
            CommLogListBox.Items.Clear();
        }

        private void CommLogListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            
        }

        private void CommLogListBox_Leave(object sender, EventArgs e)
        {
            // Clearing the selection lets SetText auto-scroll again.
            CommLogListBox.SelectedIndex = -1; 
        }
    }
}
