/*
 * Walks every ready drive recursively, records each file's extension and size, and prints, per
 * drive, the file count and total megabytes for each extension. DisplayFiles drives the loop:
 * CheckFiles recurses through directories and passes each file to GroupByExtension, which appends
 * it to the shared fileee list. Watch then groups that list and prints it. The list is cleared
 * after each keypress, so each drive's report covers only that drive, while the extension list
 * keeps growing across drives.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GGWP
{
    /// <summary>
    /// Running tally filled by Count: the number of matching files and the sum of their sizes in
    /// bytes.
    /// </summary>
    class CountANDSize
    {
        public int _count;
        public long _size;
        public CountANDSize()
        {
            _count = 0;
            _size = 0;
        }
    }
    class Fileee
    {
        private string extension;
        private long size;
        public string Extension
        {
            get { return extension; }
            set { extension = value; }
        }
        public long Size
        {
            get { return size; }
            set { size = value; }
        }
    }
    class Simple
    {
        List<Fileee> fileee;
        List<string> extension;
        List<string> log;

        public Simple()
        {
            fileee = new List<Fileee>();
            extension = new List<string>();
            log = new List<string>();
        }
        /// <summary>
        /// Scans the whole list for every call, and Watch calls it twice per extension, so each
        /// extension costs two full passes.
        /// </summary>
        private CountANDSize Count(List<Fileee> fileee, string extension)
        {
            CountANDSize tmp = new CountANDSize();
            foreach (var file in fileee)
            {
                // Compares extensions exactly, with case mattering.
                if (extension == file.Extension)
                {
                    tmp._count = tmp._count + 1;
                    tmp._size = tmp._size + file.Size;
                }
            }
            return tmp;
        }
        /// <summary>
        /// Returns true when fExt equals at least one entry, so duplicate entries in Ext don't
        /// change the result.
        /// </summary>
        private bool IsConsist(List<string> Ext, string fExt)
        {
            int result = 0;
            foreach (var ext in Ext)
            {
                if (fExt == ext)
                    result++;
            }

            if (result > 0) return true;
            else return false;
        }
        private void GroupByExtension(FileInfo f)
        {
            fileee.Add(new Fileee() { Extension = f.Extension, Size = f.Length });
            // On the very first file this adds its extension, and the check below then finds it,
            // so it is not added a second time.
            if (extension.Count == 0) extension.Add(f.Extension);

            if (IsConsist(extension, f.Extension))
            { }
            else
            {
                extension.Add(f.Extension);
            }
        }

        private void Watch()
        {
            // Only each group's key is read. Counts and totals come from Count over the full list.
            var c = fileee.GroupBy(file => file.Extension, file => file.Size);
            foreach (var gg in c)
            {
                Console.Write(gg.Key);
                // Integer division truncates: 3,000,000 bytes / 1024 = 2929, / 1024 = 2, so it
                // prints 2мб.
                Console.WriteLine("  количество файлов: {0}. Занимаемый файлами объем: {1}мб", Count(fileee, gg.Key)._count, Count(fileee, gg.Key)._size / 1024 / 1024);
            }
        }
        
        private void DisplayFiles()
        {
            DriveInfo[] DriveInfos = DriveInfo.GetDrives();

            foreach (var driveInfo in DriveInfos)
            {
                DirectoryInfo dirInfo = new DirectoryInfo(driveInfo.Name);
                // Watch still runs for a drive that isn't ready, but it prints nothing because the
                // list is empty at that point.
                if (driveInfo.IsReady) CheckFiles(dirInfo);
                Watch();
                Console.WriteLine("Press any key... ");
                Console.ReadKey();
                fileee.Clear();
            }
        }
        private void CheckFiles(DirectoryInfo dir)
        {
            FileInfo[] files = null;
            DirectoryInfo[] dirs = null;

            try
            {
                // On UnauthorizedAccessException, files stays null, so this directory's
                // subdirectories are skipped as well.
                files = dir.GetFiles("*.*");
            }
            catch(UnauthorizedAccessException e)
            {
                log.Add(e.Message);
            }
            

            if (files != null)
            {
                foreach (FileInfo f in files)
                {
                    GroupByExtension(f);
                }
                dirs = dir.GetDirectories();
                foreach (DirectoryInfo d in dirs)
                {
                    CheckFiles(d);
                }
            }
        }
        static void Main()
        {
            Simple simple = new Simple();
            simple.DisplayFiles();
            // Waits for Enter after the last drive's report before exiting.
            Console.ReadLine();
        }
    }
}
