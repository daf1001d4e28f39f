/*
 * Each selection flips one static GameParameters flag and rebuilds every label, so the text always
 * matches the current values.
 */
namespace FreaKicK
{
    /// <summary>
    /// The options over the game: each entry shows a GameParameters setting and toggles it.
    /// </summary>
    class InGameOptions:MenuScreen
    {
        public InGameOptions() : base("Options")
        {
            SetMenuEntryText();
        }

        void SetMenuEntryText()
        {
            // Clearing before re-adding keeps exactly four entries, so MenuScreen's highlighted
            // index stays in range after a toggle.
            MenuEntries.Clear();
            MenuEntries.Add("Sound: " + (GameParameters.soundOn ? "On" : "Off"));
            MenuEntries.Add("Defenders: " + (GameParameters.defenders ? "On" : "Off"));
            MenuEntries.Add("Shooter: " + (GameParameters.p1Shooter ? "Player 1" : "Player 2"));
            MenuEntries.Add("Back to Game");
        }

        protected override void OnSelectEntry(int entryIndex)
        {
            switch (entryIndex)
            {
                case 0: GameParameters.soundOn = !GameParameters.soundOn; break;
                case 1: GameParameters.defenders = !GameParameters.defenders; break;
                case 2: GameParameters.p1Shooter = !GameParameters.p1Shooter; break;
                // Index 3, Back to Game, fades the menu out; the rebuild below still runs while it
                // exits.
                default: ExitScreen(); break;
            }
            SetMenuEntryText();
        }
    }
}
