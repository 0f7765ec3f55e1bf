/*
 * Sends a file on disk to the browser as a download through an MVC controller's response, and
 * deletes files while ignoring errors. A zip file is redirected to when a downloads address is
 * configured, and otherwise streamed with TransmitFile. Any other type is read fully into memory
 * and written with BinaryWrite.
 */
using System;
using System.IO;
using System.Web;

using JalvaTec.Util.Manager;
using System.Web.Mvc;
using JalvaTec.Core.Service;
using JalvaTec.Services.Business;
using JalvaTec.eForms.Remoting;
using JalvaTec.eForms.VO.Util;
using JalvaTec.eForms.VO.Cold;
using JalvaTec.eForms.Services.Business.Cold;
using JalvaTec.Services.Util;

namespace eMonitor.Helpers
{
    public class PDFXMLGenerator
    {
        public PDFXMLGenerator(Controller page, long documentId)
        {
        }

        public static void SaveOpenDocument(string fileName, string nameToUser, string typeFile, Controller page)
        {
            string contentType = "application/" + typeFile;
            if (typeFile.ToLower() == "zip")
            {
                // When the downloads address is set, fileName is used as a redirect target rather
                // than a disk path, and no content type or disposition header is written.
                if (!string.IsNullOrEmpty(JalvaTec.Services.Util.GeneralSettings.Instance.ColdConfig.DownloadsAddress))
                {
                    page.Response.Redirect(fileName);
                    return;
                }

                contentType = "application/octet-stream";
            }
            page.Response.ContentType = contentType;
            page.Response.Clear();
            page.Response.AddHeader("content-disposition", "attachment; filename=" + nameToUser);
            // Zip files go to TransmitFile, which sends the file without loading it into memory.
            // Other types are buffered whole, so a large file costs its full size in memory.
            if (typeFile.ToLower() == "zip")
            {
                page.Response.TransmitFile(fileName);
                try
                {
                    page.Response.End();
                }
                catch { }
            }
            else
            {
                FileStream oFileStream = new FileStream(fileName, FileMode.OpenOrCreate);
                byte[] bArray = new byte[oFileStream.Length];
                oFileStream.Read(bArray, 0, bArray.Length);
                page.Response.BinaryWrite(bArray);
                try
                {
                    page.Response.End();
                }
                catch { }
                oFileStream.Close();
                oFileStream.Dispose();
            }
        }

        public static void DeleteFile(string strFile)
        {
            // A missing file and a failed delete are both ignored, so callers get no signal either
            // way.
            if (File.Exists(strFile))
            {
                try
                {
                    File.Delete(strFile);
                }
                catch { }
            }
        }
    }
}
