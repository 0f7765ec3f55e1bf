/*
 * Static file helpers that wait for exclusive access before reading, moving or deleting, write
 * text in a chosen encoding, build folder and file names, and split id lists for SQL IN clauses.
 * The logging IsOpen overload acts as the shared gate: ReadFile, ReadSplFile, DeleteFile and
 * MoveFile call it first. It blocks in 500 ms steps until the file opens with no sharing, and it
 * turns a missing file or folder into a plain Exception. The readers then retry any further
 * failure with no limit, while the writers return false on failure unless asked to throw. The only
 * shared state is the lock object behind WriteFileWithStreamWriter.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace JalvaTec.Util
{
    public sealed class uIO
    {
        public static string ReadFile(string file, Encoding enc)
        {
            var response = string.Empty;

            // Runs before the retry loop, so a missing file or folder throws from here instead of
            // being retried.
            IsOpen(file);

            var fileLocked = false;

            // Any exception inside the loop is logged and retried after 500 ms with no attempt
            // limit, so this call returns only once a full read succeeds.
            while (!fileLocked)
            {
                try
                {
                    StreamReader sr;

                    sr = new StreamReader(file, enc);

                    response = sr.ReadToEnd();
                    sr.Close();
                    sr.Dispose();

                    // Passes the text through UTF-8 bytes and back whenever the caller's encoding
                    // is not Encoding.UTF8.
                    if (enc != Encoding.UTF8)
                    {
                        byte[] temp = Encoding.UTF8.GetBytes(response);
                        response = Encoding.UTF8.GetString(temp);
                    }

                    fileLocked = true;
                }
                catch (Exception ex)
                {
                    Thread.Sleep(500);
                    uUtil.WriteLogOnEventViewer("- Falha já tratada: " + ex.Message);
                    fileLocked = false;
                }
            }
            return response;
        }

        /// <summary>
        /// Reads line by line and joins the lines with "\n", so CRLF or CR endings come back as
        /// "\n" and the last line always ends with "\n"; an empty file gives an empty string.
        /// </summary>
        public static string ReadSplFile(string file, Encoding enc)
        {
            string line;

            var response = string.Empty;

            IsOpen(file);

            var fileLocked = false;

            while (!fileLocked)
            {
                try
                {
                    StreamReader sr;

                    sr = new StreamReader(file, enc);

                    // Reset on each attempt so a retry after a partial read does not keep the text
                    // already gathered.
                    response = string.Empty;

                    while ((line = sr.ReadLine()) != null)
                    {
                        response = response + line + "\n";
                    }

                    sr.Close();
                    sr.Dispose();

                    if (enc != Encoding.UTF8)
                    {
                        byte[] temp = Encoding.UTF8.GetBytes(response);
                        response = Encoding.UTF8.GetString(temp);
                    }

                    fileLocked = true;
                }
                catch (Exception ex)
                {
                    Thread.Sleep(500);
                    // Logs under its own source name, unlike ReadFile.
                    uUtil.WriteLogOnEventViewer("- Falha já tratada pelo Connector Service: " + ex.Message, "Connector Service");
                    fileLocked = false;
                }
            }
            return response;
        }

        /// <summary>
        /// Defaults to swallowing errors, so callers get false instead of an exception.
        /// </summary>
        public static bool WriteFile(string file, string content)
        {
            return WriteFile(file, content, false);
        }

        /// <summary>
        /// Serialises WriteFileWithStreamWriter calls within this process only; other writers of
        /// the same file are not blocked by it.
        /// </summary>
        private static object lockStreamWriter = new object();

        /// <summary>
        /// Appends to the file (creating it if absent) and tries once more on any failure before
        /// returning false. The folder must already exist, because this method does not create it.
        /// </summary>
        public static bool WriteFileWithStreamWriter(string file, string content, Encoding enconding)
        {
            lock (lockStreamWriter)
            {
                try
                {
                    using (StreamWriter streamWriter = new StreamWriter(file, true, enconding))
                    {
                        streamWriter.Write(content);
                    }
                    return true;
                }
                catch
                {
                    try
                    {
                        using (StreamWriter streamWriter = new StreamWriter(file, true, enconding))
                        {
                            streamWriter.Write(content);
                        }
                        return true;
                    }
                    catch
                    {
                        return false;
                    }
                }
            }

        }

        /// <summary>
        /// Creates the target folder if needed, then truncates or creates the file and writes
        /// UTF-8; Encoding.UTF8 makes the StreamWriter emit a byte order mark at the start.
        /// </summary>
        public static bool WriteFile(string file, string content, bool throwException)
        {
            if (throwException)
                try
                {
                    if (Directory.Exists(Path.GetDirectoryName(file)) == false)
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(file));
                    }

                    FileStream fOut = new FileStream(file, FileMode.Create, FileAccess.Write);
                    StreamWriter sw1 = new StreamWriter(fOut, Encoding.UTF8);
                    sw1.Write(content);
                    sw1.Close();
                    fOut.Close();

                    return true;
                }
                catch (Exception ex)
                {
                    // Only this branch lets the error reach the caller; the else branch below maps
                    // it to false.
                    throw ex;
                }
            else
                try
                {
                    if (Directory.Exists(Path.GetDirectoryName(file)) == false)
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(file));
                    }

                    FileStream fOut = new FileStream(file, FileMode.Create, FileAccess.Write);
                    StreamWriter sw1 = new StreamWriter(fOut, Encoding.UTF8);
                    sw1.Write(content);
                    sw1.Close();
                    fOut.Close();

                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
        }

        /// <summary>
        /// Overwrites with the given encoding but does not create the folder, so a missing folder
        /// ends in false.
        /// </summary>
        public static bool WriteFile(string file, string content, Encoding enconding)
        {
            try
            {
                FileStream fOut = new FileStream(file, FileMode.Create, FileAccess.Write);
                StreamWriter sw1 = new StreamWriter(fOut, enconding);
                sw1.Write(content);
                sw1.Close();
                fOut.Close();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Waits for exclusive access, then deletes. A missing file makes IsOpen throw, and that is
        /// logged here like any other failure, so this method never throws.
        /// </summary>
        public static void DeleteFile(string file)
        {
            try
            {
                IsOpen(file);

                File.Delete(file);
            }
            catch (Exception ex)
            {
                Thread.Sleep(500);
                uUtil.WriteLogOnEventViewer("- Não foi possível remover o arquivo: " + file + " " + ex.Message);
            }
        }

        /// <summary>
        /// Returns false only when the file is read-only and clearing the flag fails. Note the side
        /// effect: a read-only file loses that attribute when the call succeeds.
        /// </summary>
        public static bool IsWritePermission(string file)
        {
            bool isWrite = true;

            FileInfo fi = new FileInfo(file);

            if (fi.IsReadOnly)
            {
                try
                {
                    fi.IsReadOnly = false;
                }
                catch
                {
                    isWrite = false;
                }
            }

            return isWrite;
        }

        /// <summary>
        /// Opens the file with FileShare.None and closes it at once, looping until that works; on
        /// return the file is not held, so another process may take it again before the caller
        /// acts.
        /// </summary>
        public static void IsOpen(string file, ILog log = null)
        {
            bool isOpen = true;

            int numTentativa = 0; // debug apenas para saber quantas tentativas foram feitas

            while (isOpen)
            {
                try
                {
                    using (FileStream fs = File.Open(file, FileMode.Open, FileAccess.Read, FileShare.None))
                    {
                        isOpen = false;
                        fs.Close();
                        fs.Dispose();
                    }
                }
                catch (FileNotFoundException ex)
                {
                    throw new Exception(ex.Message);
                }
                catch (DirectoryNotFoundException ex)
                {
                    throw new Exception(ex.Message);
                }
                catch (UnauthorizedAccessException ex)
                {
                    numTentativa++;

                    // Logs on the first wait and then on every 20th, i.e. roughly every 10 seconds
                    // at 500 ms per try.
                    if (log != null && numTentativa == 1)
                        log.DebugFormat("### Aguardando liberação do arquivo (IsOpen): {0}", file);
                    else if (log != null && (numTentativa % 20 == 0))
                        log.DebugFormat("### Arquivo ainda em uso após {0} tentativas (IsOpen): {1}. Detalhe: {2}", numTentativa, file, ex.Message);

                    isOpen = true;
                    Thread.Sleep(500);
                }
                catch (IOException ex)
                {
                    numTentativa++;

                    if (log != null && numTentativa == 1)
                        log.DebugFormat("### Aguardando liberação do arquivo (IsOpen): {0}", file);
                    else if (log != null && (numTentativa % 20 == 0))
                        log.DebugFormat("### Arquivo ainda em uso após {0} tentativas (IsOpen): {1}. Detalhe: {2}", numTentativa, file, ex.Message);

                    isOpen = true;
                    Thread.Sleep(500);
                }
            }
        }

        /// <summary>
        /// Aguarda a liberação do arquivo
        /// </summary>
        /// <param name="file">Arquivo</param>
        /// <param name="token">Token de cancelamento</param>
        public static void IsOpen(string file, CancellationToken token)
        {
            bool isOpen = true;
            while (isOpen && !token.IsCancellationRequested)
            {
                try
                {
                    using (FileStream fs = File.Open(file, FileMode.Open, FileAccess.Read, FileShare.None))
                    {
                        isOpen = false;
                        fs.Close();
                        fs.Dispose();
                    }
                }
                catch (FileNotFoundException ex)
                {
                    throw new Exception(ex.Message);
                }
                catch (DirectoryNotFoundException ex)
                {
                    throw new Exception(ex.Message);
                }
                catch (UnauthorizedAccessException)
                {
                    isOpen = true;
                    Thread.Sleep(500);
                }
                catch (IOException)
                {
                    isOpen = true;
                    Thread.Sleep(500);
                }
            }
        }

        /// <summary>
        /// Copies with overwrite and then deletes the source, so a failure between the two steps
        /// leaves the file in both places. A source that does not exist makes the call do nothing.
        /// </summary>
        public static void MoveFile(string sourceFileName, string destFileName)
        {
            if (File.Exists(sourceFileName))
            {
                if (Directory.Exists(Path.GetDirectoryName(destFileName)) == false)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(destFileName));
                }

                var fileLocked = false;
                while (!fileLocked)
                {
                    try
                    {
                        // A missing source surfaces here as a plain Exception, which the
                        // IOException catch below does not trap, so it propagates.
                        IsOpen(sourceFileName);

                        File.Copy(sourceFileName, destFileName, true);

                        fileLocked = true;
                    }
                    catch (FileNotFoundException ex)
                    {
                        throw new Exception(ex.Message);
                    }
                    catch (IOException)
                    {
                        Thread.Sleep(500);
                        fileLocked = false;
                    }
                }

                fileLocked = false;
                while (!fileLocked)
                {
                    try
                    {
                        IsOpen(sourceFileName);

                        File.Delete(sourceFileName);
                        fileLocked = true;
                    }
                    catch (FileNotFoundException ex)
                    {
                        throw new Exception(ex.Message);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Verifica se a pasta já exite, se não, cria uma nova.
        /// </summary>
        /// <param name="Path">Path a ser verificado</param>
        /// <returns>Retorna o Path com uma barra no final caso a pasta exista ou tenha sido criada com sucesso. Senão retorna null</returns>
        public static string VerifyAndCreateFolder(string Path)
        {
            if (!Directory.Exists(Path))
            {
                try
                {
                    Directory.CreateDirectory(Path);
                }
                catch (Exception ex)
                {
                    EventLog.WriteEntry("Erro", "Erro ao tentar criar a pasta " + Path + "\n" + ex.StackTrace);
                    return null;
                }
            }
            // Appends a backslash unconditionally, e.g. "C:\out" gives "C:\out\" and "C:\out\"
            // gives "C:\out\\".
            return Path + "\\";
        }

        /// <summary>
        /// Verificar se o arquivo já existe caso sim rename o arquivo.
        /// </summary>
        /// <param name="path">Path do arquivo</param>
        /// <param name="fileName">Nome do título do arquivo sem a extensão</param>
        /// <param name="fileExtension">Extensão do arquivo</param>
        /// <returns>Novo nome do arquivo caso já exista</returns>
        public static string VerifyAndDuplicateFile(string path, string fileName, string fileExtension)
        {
            string finalPath = fileName;                  // nome do arquivo sem extensão Ex: assinaturaDigital
            string name = path + "\\" + finalPath + "." + fileExtension; // nome do arquivo + extensão Ex: assinaturaDigital.xml
            var x = 1;

            while (File.Exists(name))
            {
                finalPath = fileName + "(" + x.ToString() + ")." + fileExtension;    //Ex duplica: assinaturaDigital(1).xml
                // Holds the full path from here on, and the counter keeps rising until a free name
                // is found.
                finalPath = name = path + "\\" + finalPath;
                x++;
            }

            // Only the no-collision case lacks the extension, since the loop builds names that
            // already include it.
            if (finalPath.IndexOf("." + fileExtension) < 0)
            {
                finalPath = finalPath + "." + fileExtension;
            }
            fileName = new FileInfo(finalPath).Name;

            return fileName;
        }

        /// <summary>
        /// Remove caracteres especiais no nome do arquivo.
        /// </summary>
        /// <param name="fileName">Nome do arquivo</param>
        public static void RemoveSpecialCharsFromFileName(ref string fileName)
        {
            // Removes ~ # % & * { } / : < > ? | and the double quote; a backslash is not in the
            // set and is kept.
            string pattern = @"[\~#%&*{}/:<>?|" + "\"]";
            string replacement = string.Empty;
            var regex = new Regex(pattern);
            // Then collapses every run of whitespace to one space, e.g. "a  b?c" becomes "a bc".
            fileName = Regex.Replace(regex.Replace(fileName, replacement), @"\s+", " ");
        }

        /// <summary>
        /// Converte arquivo em array de bytes
        /// </summary>
        /// <param name="_FileName">caminho do arquivo</param>
        /// <returns>array de bytes</returns>
        public static byte[] FileToByteArray(string _FileName)
        {
            byte[] _Buffer = null;

            try
            {
                FileStream _FileStream = new FileStream(_FileName, FileMode.Open, FileAccess.Read);

                BinaryReader _BinaryReader = new BinaryReader(_FileStream);
                long _TotalBytes = new FileInfo(_FileName).Length;
                _Buffer = _BinaryReader.ReadBytes((Int32)_TotalBytes);

                _FileStream.Close();
                _FileStream.Dispose();
                _BinaryReader.Close();
            }
            catch
            { }

            return _Buffer;
        }

        /// <summary>
        /// Concatena apenas uma lista de jobs id´s  
        /// </summary>
        /// <param name="jobIdList">Lista de jobs</param>
        /// <returns>String para inserir numa query</returns>
        public static string ConcatJobIdIn(List<Int64> jobIdList, string collumn)
        {
            string stringOfIds = string.Empty;
            if (jobIdList.Count < 999)
            {
                stringOfIds = string.Join(",", jobIdList);
                return stringOfIds;
            }
            else
            {
                for (var i = 0; i < jobIdList.Count; i++)
                {
                    stringOfIds = stringOfIds + jobIdList[i].ToString() + ",";
                    // Splits after indexes 900, 1800 and so on, so the first group holds 901 ids
                    // and each later group 900.
                    if (i % 900 == 0 && i > 0)
                    {
                        // No split after the last id, so the text never ends with an empty IN(.
                        if (!(i == jobIdList.Count - 1))
                        {
                            stringOfIds = stringOfIds.Remove(stringOfIds.Length - 1);
                            stringOfIds = stringOfIds + "  "
                                + ") or " + collumn + " IN(";
                        }
                    }
                }

                // Drops the trailing comma left by the last append.
                stringOfIds = stringOfIds.Remove(stringOfIds.Length - 1);
                return stringOfIds;
            }

        }


        /// <summary>
        /// Concatena apenas uma lista de jobs id´s  
        /// </summary>
        /// <param name="jobIdList">Lista de jobs</param>
        /// <returns>String para inserir numa query</returns>
        public static string ConcatJobIdIn(List<int> jobIdList, string collumn)
        {
            string stringOfIds = string.Empty;
            if (jobIdList.Count < 999)
            {
                stringOfIds = string.Join(",", jobIdList);
                return stringOfIds;
            }
            else
            {
                for (var i = 0; i < jobIdList.Count; i++)
                {
                    stringOfIds = stringOfIds + jobIdList[i].ToString() + ",";
                    if (i % 900 == 0 && i > 0)
                    {
                        if (!(i == jobIdList.Count - 1))
                        {
                            stringOfIds = stringOfIds.Remove(stringOfIds.Length - 1);
                            stringOfIds = stringOfIds + "  "
                                + ") or " + collumn + " IN(";
                        }
                    }
                }

                stringOfIds = stringOfIds.Remove(stringOfIds.Length - 1);
                return stringOfIds;
            }

        }

        /// <summary>
        /// Returns true for any IOException, including a missing file, since FileNotFoundException
        /// derives from IOException; UnauthorizedAccessException is not caught and reaches the
        /// caller.
        /// </summary>
        public static bool IsFileLocked(string fileName)
        {
            try
            {
                using (var fileDescriptor = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    fileDescriptor.Close();
                }
            }
            catch (IOException)
            {
                return true;
            }
            return false;
        }
    }
}
