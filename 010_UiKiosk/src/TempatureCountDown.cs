/*
 * Holds the identifier and countdown values for a single temperature countdown timer, along with
 * two status flags.
 */
namespace Ui.Kiosk
{
    public class TempatureCountDown
    {
        public int Id { get; set; }
        public int CountDown { get; set; }
        public int CountDownSeconds { get; set; }
        public bool isFirstCountdown { get; set; }
        public bool isAddingTimer { get; set; }
    }
}
