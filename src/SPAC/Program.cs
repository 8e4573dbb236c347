namespace SPAC
{
    using System;
    using System.Windows.Forms;

    static class Program
    {
        /// <summary>
        ///     Function <c>Main</c> the start of SPAC: runs the main form.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new Form1());
        }
    }
}
