namespace UT008
{
    internal class Program
    {
        private static PartnerSetup partnerSetup;

        /// <summary>
        /// COM and UI components on this thread need a single-threaded apartment.
        /// </summary>
        [System.STAThread]
        private static void Main(string[] args)
        {
            partnerSetup = new PartnerSetup(args);
            partnerSetup.Run();
        }
    }
}
