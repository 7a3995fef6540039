namespace SonicStudioMB
{
    /// <summary>
    /// One clip of a FileNameList: the file to play and the text the player's combo box shows.
    /// </summary>
    public class FileEntry
    {
        public string Path { get; set; }

        public string DisplayName { get; set; }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
