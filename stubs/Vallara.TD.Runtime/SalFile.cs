// Stand-in for the 4GL runtime library: SAL's file functions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Vallara.TD.Runtime.SalSystem
{
    /// <summary>
    /// SAL's file functions on integer handles. Styles: 1 write, 3 append, 512 delete (also a
    /// wildcard name), 4096 create, 16384 only tell whether the file exists, 65536 binary.
    /// </summary>
    public static class SalFile
    {
        private const long OF_Write = 1, OF_Append = 3, OF_Delete = 512, OF_Create = 4096, OF_Exist = 16384;
        private static readonly Dictionary<int, FileStream> _files = new Dictionary<int, FileStream>();
        private static int _last;

        /// <summary>A path as the program writes it (\ separated) for this system.</summary>
        internal static string LocalPath(string path)
        {
            return Path.DirectorySeparatorChar == '\\' ? path : (path ?? string.Empty).Replace('\\', Path.DirectorySeparatorChar);
        }

        public static bool Open(ref int hFile, string name, long style)
        {
            string path = LocalPath(name);
            try
            {
                if ((style & OF_Exist) == OF_Exist)
                    return File.Exists(path);
                if ((style & OF_Delete) == OF_Delete)
                {
                    string folder = Path.GetDirectoryName(path);
                    foreach (string file in Directory.GetFiles(string.IsNullOrEmpty(folder) ? "." : folder, Path.GetFileName(path)))
                        File.Delete(file);
                    return true;
                }
                FileMode mode = (style & OF_Create) == OF_Create && (style & OF_Append) != OF_Append ? FileMode.Create
                              : (style & OF_Append) == OF_Append ? FileMode.Append
                              : (style & OF_Write) == OF_Write ? FileMode.OpenOrCreate : FileMode.Open;
                var stream = new FileStream(path, mode, mode == FileMode.Open ? FileAccess.Read : FileAccess.Write);
                lock (_files)
                {
                    hFile = ++_last;
                    _files[hFile] = stream;
                }
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException)
            {
                return false;
            }
        }

        public static bool PutStr(int hFile, string s)
        {
            byte[] bytes = Encoding.Default.GetBytes((s ?? string.Empty) + "\r\n");
            return Write(hFile, bytes, bytes.Length) == bytes.Length;
        }

        public static long Write(int hFile, byte[] buffer, long length)
        {
            FileStream stream;
            lock (_files)
                _files.TryGetValue(hFile, out stream);
            if (stream == null || buffer == null)
                return 0;
            int count = (int)System.Math.Min(length, buffer.Length);
            stream.Write(buffer, 0, count);
            return count;
        }

        public static bool Close(int hFile)
        {
            FileStream stream;
            lock (_files)
            {
                if (!_files.TryGetValue(hFile, out stream))
                    return false;
                _files.Remove(hFile);
            }
            stream.Dispose();
            return true;
        }

        public static bool Copy(string source, string target, bool overwrite)
        {
            try
            {
                File.Copy(LocalPath(source), LocalPath(target), overwrite);
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                return false;
            }
        }

        public static bool CreateDirectory(string path)
        {
            try
            {
                Directory.CreateDirectory(LocalPath(path));
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>Removes an empty folder; true only when it is gone.</summary>
        public static bool RemoveDirectory(string path)
        {
            try
            {
                Directory.Delete(LocalPath(path));
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
            }
            return !Directory.Exists(LocalPath(path));
        }
    }
}
