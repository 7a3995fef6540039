/*
 * Observable list of FileEntry items, so bound views follow additions and removals.
 */
using System.Collections.ObjectModel;

namespace SonicStudioMB
{
    public class FileNameList : ObservableCollection<FileEntry> { }
}
