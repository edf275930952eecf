/*
 * Describes one authentication factor by the declaration name sent in the command and the name
 * shown in the list. A factor marked IsAmbiguous points to a TwinFactor, and UnEnrollCommand sends
 * an unenroll record for both.
 */
namespace CommandEditorDll.Model
{
    public class FactorModel
    {

        private string factorDeclarationName;
        public string FactorDeclarationName
        {
            get
            {
                return factorDeclarationName;
            }
            set
            {
                factorDeclarationName = value;
            }
        }
        private string factorDisplayName;
        public string FactorDisplayName
        {
            get
            {
                return factorDisplayName;
            }
            set
            {
                factorDisplayName = value;
            }
        }
        public FactorModel TwinFactor
        {
            get
            {
                return twinFactor;
            }
            set
            {
                twinFactor = value;
            }
        }
        private FactorModel twinFactor;
        public bool IsAmbiguous{ get; set; }
    }
}
