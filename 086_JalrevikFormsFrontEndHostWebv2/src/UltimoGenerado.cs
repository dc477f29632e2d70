/*
 * Carries a file's size and date; FileSizeText scales the byte count to Bytes, KB, MB or GB in
 * steps of 1024, so 1536 gives Math.Round(1.5) and "2 KB".
 */
namespace Jalrevik.Forms.FrontEnd.Host.Web.v2
{
using System;

public class UltimoGenerado
{
    public long FileSize{get;set;}
    public string FileSizeText{get
    {
        if(FileSize < 1024){
            return FileSize.ToString() + " Bytes";
        }
        else if(FileSize < 1024 * 1024){
            return Math.Round(FileSize / (decimal)1024, 0).ToString() + " KB";
        }
        else if(FileSize < 1024 * 1024 * 1024){
            return Math.Round(FileSize / (decimal)(1024 * 1024), 0).ToString() + " MB";
        }
        else {
            return Math.Round(FileSize / (decimal) (1024 * 1024 * 1024), 0).ToString() + " GB";
        }
    }}
    public DateTime FileDate{get;set;}
}
}
