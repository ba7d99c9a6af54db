/*
 * Holds the language code for each async flow in an AsyncLocal. An unset value of 0 reads as
 * English (2), and a value that matches neither constant is returned as it is, so language checks
 * treat it as not Arabic.
 */
using System.Threading;

namespace SharedKernel.Recruitment
{
    public class Languages
    {
        public const int Arabic = 1;
        public const int English = 2;
    }

    public static class HeaderDataProperties
    {
        private static readonly AsyncLocal<int> currentLanguage = new AsyncLocal<int>();

        public static int CurrentLanguage
        {
            get { return currentLanguage.Value == 0 ? Languages.English : currentLanguage.Value; }
            set { currentLanguage.Value = value; }
        }
    }
}
