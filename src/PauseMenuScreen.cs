namespace FreaKicK
{
    /// <summary>
    /// The pause menu over the game: resume it or quit.
    /// </summary>
    class PauseMenuScreen:MenuScreen
    {
        public PauseMenuScreen() : base("Paused")
        {
            MenuEntries.Add("Resume Game");
            MenuEntries.Add("Quit Game");
        }

        protected override void OnSelectEntry(int entryIndex)
        {
            if (entryIndex == 0)
                ExitScreen();
            else
                ScreenManager.Game.Exit();
        }
    }
}
