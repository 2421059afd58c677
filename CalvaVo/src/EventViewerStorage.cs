namespace CalvaVo
{
    // The store file of the event viewer's entries; the program holds it by its file name.
    internal class EventViewerStorage
    {
        internal EventViewerStorage(string filePath)
        {
            FilePath = filePath;
        }

        internal string FilePath { get; }
    }
}
