using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Powerlifter
{
    /// <summary>
    /// Utilitare ptr gestionarea fisierelor.
    /// </summary>
    public static class Files
    {
        /// <summary>
        /// Parcurge o cale de fisiere si inlocuieste fiecare separator ("/" sau "\") cu semnul specificat.
        /// </summary>
        /// <param name="filePath">Calea de fisier.</param>
        /// <param name="pathSeparator">Separatorul dorit.</param>
        /// <returns>Aceeasi cale de fisier, dar avand toate separatoarele inlocuite cu separatorul dorit.</returns>
        public static string HandlePathSeparator(string filePath, char pathSeparator)
        {
            return Strings.ReplaceAny(filePath, pathSeparator, new char[] { '/', '\\' });
        }

        /// <summary>
        /// Parcurge o cale de fisiere si inlocuieste fiecare separator cu <see cref="System.IO.Path.DirectorySeparatorChar"/>.
        /// </summary>
        /// <param name="filePath">Calea pentru a fi analizata.</param>
        /// <returns>Aceeasi cale, dar avand toate separatoarele echivalente in cadrul sistemului de operare.</returns>
        public static string HandlePathSeparator(string filePath)
        {
            return HandlePathSeparator(filePath, Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Combina mai multe cai dupa modelul <see cref="Path.Combine(string, string)"/>.
        /// </summary>
        /// <param name="paths">Caile de combinat.</param>
        /// <param name="pathSeparator">Separatorul dorit.</param>
        /// <returns>Calea combinata.</returns>
        public static string CombinePaths(char pathSeparator, params string[] paths)
        {
            if (paths == null)
            {
                throw new ArgumentNullException("paths");
            }
            if (paths.Length == 0)
            {
                throw new ArgumentException("Invalid paths!", "paths");
            }
            string sPath = HandlePathSeparator(paths[0], pathSeparator);
            if (paths.Length == 1)
            {
                return sPath;
            }
            if (((sPath.Length == 2) && char.IsLetter(sPath[0])) && (sPath[1] == ':'))
            {
                sPath = sPath + pathSeparator.ToString();
            }
            int intPath = 1;
            List<string> parts = new List<string>();

            while (intPath < paths.Length)
            {
                if (paths[intPath] == null)
                {
                    intPath++;
                    continue;
                }
                string nextPath = HandlePathSeparator(paths[intPath], pathSeparator);
                sPath = HandlePathSeparator(Path.Combine(sPath, nextPath), pathSeparator);
                parts.Clear();
                foreach (string part in sPath.Split(new char[] { pathSeparator }))
                {
                    if (part == ".")
                    {
                        continue;
                    }
                    if (part == ".." && parts.Count > 0 && parts[parts.Count - 1] != "..")
                    {
                        parts.RemoveAt(parts.Count - 1);
                        continue;
                    }
                    parts.Add(part);
                }
                sPath = string.Empty;
                for (int i = 0; i < parts.Count; i++)
                {
                    sPath = sPath + parts[i];
                    if (i < (parts.Count - 1))
                    {
                        sPath = sPath + pathSeparator.ToString();
                    }
                }
                intPath++;
            }
            return sPath;
        }

        /// <summary>
        /// Combina mai multe cai dupa modelul functiei <see cref="Path.Combine(string, string)"/>.
        /// </summary>
        /// <param name="paths">Caile de combinat.</param>
        /// <returns>Calea combinata.</returns>
        public static string CombinePaths(params string[] paths)
        {
            return CombinePaths(Path.DirectorySeparatorChar, paths);
        }

        /// <summary>
        /// Creaza o cale relativa.
        /// </summary>
        /// <param name="path1">Prima cale de fisier.</param>
        /// <param name="path2">A doua cale de fisier.</param>
        /// <returns>A doua cale de fisier, relativa la path1.</returns>
        public static string MakeRelativePath(string path1, string path2)
        {
            return MakeRelativePath(path1, path2, Path.DirectorySeparatorChar, true);
        }

        /// <summary>
        /// Creaza o cale relativa.
        /// </summary>
        /// <param name="path1">Prima cale de fisier.</param>
        /// <param name="path2">A doua cale de fisier.</param>
        /// <param name="pathSeparator">Separatorul dorit.</param>
        /// <param name="ignoreCase">Daca sa ignore tipul de litere.</param>
        /// <returns>A doua cale de fisier, relativa la path1.</returns>
        public static string MakeRelativePath(string path1, string path2, char pathSeparator, bool ignoreCase)
        {
            if (Strings.IsEmpty(path1))
            {
                throw new ArgumentException("Path is null or empty!", "path1");
            }
            if (Strings.IsEmpty(path2))
            {
                throw new ArgumentException("Path is null or empty!", "path2");
            }
            path1 = HandlePathSeparator(path1, pathSeparator);
            path2 = HandlePathSeparator(path2, pathSeparator);
            path2 = CombinePaths(pathSeparator, new string[] { path1, path2 });
            if (string.Compare(path1, path2, ignoreCase) == 0)
            {
                return string.Empty;
            }
            string sPath = new string(pathSeparator, 2);
            bool bPath = path1.StartsWith(sPath);
            bool bPath2 = path1.StartsWith(sPath);
            if (bPath != bPath2)
            {
                return path2;
            }
            string[] parts1 = path1.Split(new char[] { pathSeparator });
            string[] parts2 = path2.Split(new char[] { pathSeparator });
            int startIndex = bPath ? 2 : 0;
            int index = startIndex;
            while (index < parts1.Length)
            {
                string part1 = (index < parts1.Length) ? parts1[index] : null;
                string part2 = (index < parts2.Length) ? parts2[index] : null;
                if (string.Compare(part1, part2, ignoreCase) != 0)
                {
                    break;
                }
                index++;
            }
            if (index <= startIndex)
            {
                return path2;
            }
            StringBuilder builder;
            if (index >= parts1.Length)
            {
                builder = new StringBuilder();
                for (int i = index; i < parts2.Length; i++)
                {
                    if (i > index)
                    {
                        builder.Append(pathSeparator);
                    }
                    builder.Append(parts2[i]);
                }
                if (path2.EndsWith(pathSeparator.ToString()))
                {
                    builder.Append(pathSeparator);
                }
                return builder.ToString();
            }
            if (index >= parts2.Length)
            {
                builder = new StringBuilder();
                for (int j = index; j < parts1.Length; j++)
                {
                    if (j > index)
                    {
                        builder.Append(pathSeparator);
                    }
                    builder.Append("..");
                }
                return builder.ToString();
            }
            StringBuilder resultBuilder = new StringBuilder();
            for (int k = index; k < parts1.Length; k++)
            {
                if (k > index)
                {
                    resultBuilder.Append(pathSeparator);
                }
                resultBuilder.Append("..");
            }
            for (int m = index; m < parts2.Length; m++)
            {
                resultBuilder.Append(pathSeparator);
                resultBuilder.Append(parts2[m]);
            }
            if (path2.EndsWith(pathSeparator.ToString()))
            {
                resultBuilder.Append(pathSeparator);
            }
            return resultBuilder.ToString();
        }

        /// <summary>
        /// Cauta fisiere folosind criterii definite.
        /// </summary>
        /// <param name="path">Directorul in care se cauta.</param>
        /// <param name="extensions">Extensiile fisierelor (separate prin ';' sau ',').</param>
        /// <param name="searchInSubdirs">Daca cautam de asemenea in subdirectoare.</param>
        /// <returns>Numele fisierelor, sau <b>NULL</b> daca path sau extensions e <b>NULL</b> sau <see cref="string.Empty"/>.</returns>
        public static string[] SearchFiles(string path, string extensions, bool searchInSubdirs)
        {
            return SearchFiles(path, extensions, searchInSubdirs, true, true, true);
        }

        /// <summary>
        /// Cauta fisiere dupa criteriile date.
        /// </summary>
        /// <param name="path">Directorul in care se cauta.</param>
        /// <param name="extensions">Extensiile fisierelor (separate prin ';' sau ',').</param>
        /// <param name="searchInSubdirs">Daca se cauta de asemenea in subdirectoare.</param>
        /// <param name="includeHidden">Include hidden files in rezultat.</param>
        /// <param name="includeSystem">Include sistem files in rezultat.</param>
        /// <param name="includeReadonly">Include readonly files in rezultat.</param>
        /// <returns>Numele fisierelor, sau <b>NULL</b> daca path sau extensions e <b>NULL</b> sau <see cref="string.Empty"/>.</returns>
        public static string[] SearchFiles(string path, string extensions, bool searchInSubdirs,
            bool includeHidden, bool includeSystem, bool includeReadonly)
        {
            if (Strings.IsEmpty(path) || Strings.IsEmpty(extensions))
            {
                return null;
            }
            string[] pathsArray = new string[] { path };
            if (searchInSubdirs)
            {
                pathsArray = SearchDirectories(path, searchInSubdirs, true, includeHidden,
                    includeSystem, includeReadonly);

                if (pathsArray == null)
                {
                    return null;
                }
            }
            string[] extensionsArray = extensions.Split(new char[] { ';', ',' });
            List<string> files = new List<string>();
            foreach (string subPath in pathsArray)
            {
                foreach (string extension in extensionsArray)
                {
                    if (!Strings.IsEmpty(extension))
                    {
                        string[] filesArray = Directory.GetFiles(subPath, extension);
                        foreach (string file in filesArray)
                        {
                            if (files.Contains(file))
                            {
                                continue;
                            }
                            if (includeHidden == true && includeSystem == true && includeReadonly == true)
                            {
                                files.Add(file);
                            }
                            else
                            {
                                FileInfo currInfo = new FileInfo(file);
                                if (includeHidden == false && (currInfo.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden)
                                {
                                    continue;
                                }
                                if (includeSystem == false && (currInfo.Attributes & FileAttributes.System) == FileAttributes.System)
                                {
                                    continue;
                                }
                                if (includeReadonly == false && (currInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                                {
                                    continue;
                                }
                                files.Add(file);
                            }
                        }
                    }
                }
            }
            return files.ToArray();
        }

        /// <summary>
        /// Functie ce cauta fisiere dupa criteriile date.
        /// </summary>
        /// <param name="path">directorul in care cauta.</param>
        /// <param name="searchInSubdirs">Daca se cufunda si in subdirectoare.</param>
        /// <param name="includeHidden">Include hidden files in rezultat.</param>
        /// <param name="includeSystem">Include sistem files in rezultat.</param>
        /// <param name="includeReadonly">Include readonly files in rezultat.</param>
        /// <returns>Numele fisierelor, sau NULL daca path e <b>NULL</b> sau <see cref="string.Empty"/>.</returns>
        public static string[] SearchFiles(string path, bool searchInSubdirs, 
            bool includeHidden, bool includeSystem, bool includeReadonly)
        {
            return SearchFiles(path, "*.*", searchInSubdirs, includeHidden,
                includeSystem, includeReadonly);
        }

        /// <summary>
        /// Functie ce cauta fisiere dupa criteriile date.
        /// </summary>
        /// <param name="path">directorul in care cauta.</param>
        /// <param name="searchInSubdirs">Daca se cufunda si in subdirectoare.</param>
        /// <returns>Numele fisierelor, sau NULL daca path e <b>NULL</b> sau <see cref="string.Empty"/>.</returns>
        public static string[] SearchFiles(string path, bool searchInSubdirs)
        {
            return SearchFiles(path, "*.*", searchInSubdirs);
        }

        /// <summary>
        /// Cauta directoare dupa criteriile date.
        /// </summary>
        /// <param name="path">Calea ce se cauta.</param>
        /// <param name="searchInSubdirs">Daca sa cauta in subdirectoare.</param>
        /// <returns>Numele directoarelor, sau <b>NULL</b> daca path e <b>NULL</b> sau <see cref="string.Empty"/>.</returns>
        public static string[] SearchDirectories(string path, bool searchInSubdirs)
        {
            return SearchDirectories(path, searchInSubdirs, true, true, true, true);
        }

        /// <summary>
        /// Sterge fisierele.
        /// </summary>
        /// <param name="path">Directorul sa caute.</param>
        /// <param name="extensions">File extensions (extensions separated by ';' or ',').</param>
        /// <param name="searchInSubdirs">Daca se cauta si in subdirectoare.</param>
        public static void DeleteFiles(string path, string extensions, bool searchInSubdirs)
        {
            string[] sPath = SearchFiles(path, extensions, searchInSubdirs);
            if ((sPath != null) && (sPath.Length != 0))
            {
                foreach (string sPath2 in sPath)
                {
                    File.Delete(sPath2);
                }
            }
        }

        /// <summary>
        /// Sterge fisierele de criteriile date.
        /// </summary>
        /// <param name="path">Directorul sa caute.</param>
        /// <param name="searchInSubdirs">Daca se cauta si in subdirectoare.</param>
        public static void DeleteFiles(string path, bool searchInSubdirs)
        {
            DeleteFiles(path, "*.*", searchInSubdirs);
        }

        /// <summary>
        /// Functie ce returneaza un fisier cu nume unic.
        /// </summary>
        /// <param name="sourceFilename">Numele fisierului.</param>
        /// <returns>Numele fisierului in pattern "file-name(number).file-extension"</returns>
        public static string GetUniqueFileName(string sourceFilename)
        {
            if (!File.Exists(sourceFilename))
            {
                return sourceFilename;
            }

            int count = 0;
            string newFilename;
            string extension = Path.GetExtension(sourceFilename);
            string path = Path.GetDirectoryName(sourceFilename);
            if (!Strings.IsEmpty(path))
            {
                path += Path.DirectorySeparatorChar;
            }
            path += Path.GetFileNameWithoutExtension(sourceFilename);
            do
            {
                count++;
                newFilename = path + "(" + count.ToString() + ")" + extension;
            }
            while (File.Exists(newFilename));
            return newFilename;
        }

        /// <summary>
        /// Cauta directoare dupa criterile date.
        /// </summary>
        /// <param name="path">Calea de cautat.</param>
        /// <param name="searchInSubdirs">Daca se cauta si in subdirectoare.</param>
        /// <param name="includeRootPath">Daca se include si directorul de cautare in rezultat.</param>
        /// <param name="includeHidden">Includerea fisierelor ascunse in rezultat.</param>
        /// <param name="includeSystem">Daca se includ fisiere system in rezultat.</param>
        /// <param name="includeReadonly">Daca se include fisiere readonly in rezultat.</param>
        /// <returns>Numele directoarelor, sau <b>NULL</b> daca path e <b>NULL</b> sau <see cref="string.Empty"/>.</returns>
        public static string[] SearchDirectories(string path, bool searchInSubdirs, bool includeRootPath, 
            bool includeHidden, bool includeSystem, bool includeReadonly)
        {
            if (Strings.IsEmpty(path))
            {
                return null;
            }
            List<string> directories = new List<string>();
            if (!searchInSubdirs)
            {
                if (includeRootPath)
                {
                    directories.Add(path);
                }

                if (includeHidden == true && includeSystem == true && includeReadonly == true)
                {
                    directories.AddRange(Directory.GetDirectories(path));
                }
                else
                {
                    foreach (string currPath in Directory.GetDirectories(path))
                    {
                        DirectoryInfo currInfo = new DirectoryInfo(currPath);
                        if (includeHidden == false && (currInfo.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden)
                        {
                            continue;
                        }
                        if (includeSystem == false && (currInfo.Attributes & FileAttributes.System) == FileAttributes.System)
                        {
                            continue;
                        }
                        if (includeReadonly == false && (currInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        {
                            continue;
                        }
                        directories.Add(currPath);
                    }
                }
            }
            else
            {
                List<string> queue = new List<string>();
                queue.Add(path);
                bool isFirst = true;
                while (queue.Count > 0)
                {
                    if (!isFirst || includeRootPath)
                    {
                        directories.Add(queue[0]);
                    }

                    if (includeHidden == true && includeSystem == true && includeReadonly == true)
                    {
                        queue.AddRange(Directory.GetDirectories(queue[0]));
                    }
                    else
                    {
                        foreach (string currPath in Directory.GetDirectories(queue[0]))
                        {
                            DirectoryInfo currInfo = new DirectoryInfo(currPath);
                            if (includeHidden == false && (currInfo.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden)
                            {
                                continue;
                            }
                            if (includeSystem == false && (currInfo.Attributes & FileAttributes.System) == FileAttributes.System)
                            {
                                continue;
                            }
                            if (includeReadonly == false && (currInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                            {
                                continue;
                            }
                            queue.Add(currPath);
                        }
                    }
                    queue.RemoveAt(0);
                    isFirst = false;
                }
            }
            return directories.ToArray();
        }

        /// <summary>
        /// Calculeaza dimensiunea directorului.
        /// </summary>
        /// <param name="path">Directorul ce va fi calculat.</param>
        /// <returns>Dimensiunea directorului.</returns>
        public static long GetDirectorySize(string path)
        {
            long sizeInBytes = 0;
            foreach (string filename in SearchFiles(path, "*.*", true))
            {
                FileInfo fileInfo = new FileInfo(filename);
                sizeInBytes += fileInfo.Length;
            }
            return sizeInBytes;
        }

        /// <summary>
        /// Functie ce copiaza un director in alt director.
        /// </summary>
        /// <param name="sourcePath">Directorul sursa.</param>
        /// <param name="targetPath">Directorul tinta.</param>
        /// <param name="includeSubdirs">Daca se copiaza si subdirectoarele.</param>
        public static void CopyDirectory(string sourcePath, string targetPath, bool includeSubdirs)
        {
            string[] sourcePaths = includeSubdirs ? SearchDirectories(sourcePath, true) : new string[] { sourcePath };
            
            foreach (string currSourceDir in sourcePaths)
            {
                string dirName = currSourceDir.Substring(sourcePath.Length);
                if (dirName.StartsWith("/") || dirName.StartsWith("\\"))
                {
                    dirName = dirName.Substring(1);
                }

                string targetDir = CombinePaths(targetPath, dirName);
                if (!Directory.Exists(targetDir))
                {
                    Directory.CreateDirectory(targetDir);
                }

                string[] sourceFiles = SearchFiles(currSourceDir, false);
                foreach (string currSourcePath in sourceFiles)
                {
                    string fileName = Path.GetFileName(currSourcePath);
                    string targetPth = CombinePaths(targetDir, fileName);
                    File.Copy(currSourcePath, targetPth, true);
                }
            }
        }
    }
}
