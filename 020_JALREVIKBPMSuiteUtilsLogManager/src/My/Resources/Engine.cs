using System;
using System.Diagnostics;
using System.IO;
using System.Messaging;
using System.Threading;
using System.Xml.Serialization;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace JALREVIK.BPMSuite.Utils.LogManager.My.Resources
{
    //Esta clase fue generada automáticamente por la clase StronglyTypedResourceBuilder
    //mediante una herramienta como ResGen o Visual Studio.
    //Para agregar o quitar un miembro, edite el archivo .ResX y, a continuación, vuelva a ejecutar ResGen
    //con la opción /str o recompile su proyecto de VS.
    /// <summary>
    ///  Clase de recurso fuertemente tipado, para buscar cadenas traducidas, etc.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    [Microsoft.VisualBasic.HideModuleName]
    [Microsoft.VisualBasic.CompilerServices.StandardModule]
    internal sealed class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        ///  Devuelve la instancia de ResourceManager almacenada en caché utilizada por esta clase.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("JALREVIK.BPMSuite.Utils.LogManager.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///  Reemplaza la propiedad CurrentUICulture del subproceso actual que utiliza esta clase de recurso fuertemente tipado para todas las búsquedas de recursos.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
    }
}

namespace JALREVIK.BPMSuite.Utils.LogManager.My
{
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal sealed class MySettings : System.Configuration.ApplicationSettingsBase
    {
        private static MySettings defaultInstance = (MySettings)System.Configuration.ApplicationSettingsBase.Synchronized(new MySettings());

        public MySettings()
        {
        }

        public static MySettings Default
        {
            get
            {
                return defaultInstance;
            }
        }
    }

    [Microsoft.VisualBasic.HideModuleName]
    [System.Diagnostics.DebuggerNonUserCode]
    [Microsoft.VisualBasic.CompilerServices.StandardModule]
    internal sealed class MySettingsProperty
    {
        [System.ComponentModel.Design.HelpKeyword("My.Settings")]
        internal static MySettings Settings
        {
            get
            {
                return MySettings.Default;
            }
        }
    }
}

namespace JALREVIK.BPMSuite.Utils.LogManager
{
    public class Engine
    {
        private const string ARCHIVO_LOCAL_ERROR = "JalrevikLogslocal.txt";

        public bool AddLog(JALREVIK.BPMSuite.Common.Entities.LogEntity.Exception pEx, ErrObject err, string Modulo)
        {
            bool pAdd = false;
            ConfigurationManager.Engine lcEngConfig = new ConfigurationManager.Engine();
            string LogFile;
            string LogFileName;
            string LogFileExt;
            string LogFileSize;
            string LogPath;

            Jalrevik.LogManager.Events EventLogs = new Jalrevik.LogManager.Events();
            Jalrevik.LogManager.Event oEvent = new Jalrevik.LogManager.Event();
            XmlSerializer tmsSerializador = new XmlSerializer(EventLogs.GetType());
            StreamWriter _streamWriter = null;
            StreamReader _streamReader = null;
            FileStream myFile = null;

            try
            {
                LogFile = "";
                LogFileName = "";
                LogFileExt = "";
                LogFileSize = "";
                LogPath = "";

                EventLogs = new Jalrevik.LogManager.Events();
                oEvent = new Jalrevik.LogManager.Event();
                tmsSerializador = new XmlSerializer(EventLogs.GetType());

                LogFile = lcEngConfig.GetKey("LogFile", "JalrevikConfigurations/ServicesBAM");
                LogFileName = lcEngConfig.GetKey("LogFileName", "JalrevikConfigurations/ServicesBAM");
                LogFileExt = lcEngConfig.GetKey("LogFileExt", "JalrevikConfigurations/ServicesBAM");
                LogFileSize = lcEngConfig.GetKey("LogFileSize", "JalrevikConfigurations/ServicesBAM");

                string pstrFechaActual = Conversions.ToString(DateTime.Today);
                pstrFechaActual = pstrFechaActual.Replace("/", "");

                LogPath = LogFile + "\\" + LogFileName + pstrFechaActual + "." + LogFileExt;

                if (File.Exists(LogPath))
                {
                    myFile = new FileStream(LogPath, FileMode.Open);

                    if (myFile.Length >= Conversions.ToDouble(LogFileSize))
                    {
                        int lcFileLen = checked((int)myFile.Length);
                        int lcEspLogFile = checked((int)Math.Round(Conversions.ToDouble(LogFileSize) - Conversions.ToDouble(LogFileSize) * 25 / 100));

                        myFile.Close();
                        myFile.Dispose();

                        while (lcFileLen >= lcEspLogFile)
                        {
                            _streamReader = new StreamReader(LogPath);
                            EventLogs = (Jalrevik.LogManager.Events)tmsSerializador.Deserialize(_streamReader);
                            _streamReader.Close();
                            _streamReader.Dispose();

                            for (short i = 0; i <= 4; i++)
                            {
                                EventLogs.Remove(0);
                            }

                            _streamWriter = new StreamWriter(LogPath);
                            tmsSerializador.Serialize(_streamWriter, EventLogs);
                            _streamWriter.Close();
                            _streamWriter.Dispose();

                            myFile = new FileStream(LogPath, FileMode.Open);
                            lcFileLen = checked((int)myFile.Length);
                            myFile.Close();
                            myFile.Dispose();
                        }
                    }
                    else
                    {
                        myFile.Close();
                        myFile.Dispose();
                    }
                }
                else
                {
                    _streamWriter = new StreamWriter(LogPath);
                    tmsSerializador.Serialize(_streamWriter, EventLogs);
                    _streamWriter.Close();
                    _streamWriter.Dispose();
                }
                _streamReader = new StreamReader(LogPath);
                EventLogs = (Jalrevik.LogManager.Events)tmsSerializador.Deserialize(_streamReader);

                oEvent.Error.ErrDescription = pEx.Message;
                oEvent.Error.ErrHelpContext = Conversions.ToString(err.HelpContext);
                oEvent.Error.ErrHelpFile = err.HelpFile;
                oEvent.Error.ErrId = Conversions.ToString(err.Number);
                oEvent.Error.ErrLastDllError = Conversions.ToString(err.LastDllError);
                oEvent.Error.ErrSource = pEx.StackTrace;
                oEvent.Properties.UsrId = "";
                oEvent.Properties.Type = Conversions.ToString(0);
                oEvent.Properties.Date = Conversions.ToString(DateTime.Now);
                oEvent.Properties.Description = err.Description;
                oEvent.Source.TrxId = Conversions.ToString(0);
                oEvent.Source.SourceId = Modulo;
                oEvent.Source.SourceDescription = pEx.Source;
                EventLogs.Add(oEvent);

                _streamReader.Dispose();

                _streamWriter = new StreamWriter(LogPath);

                tmsSerializador.Serialize(_streamWriter, EventLogs);

                _streamWriter.Close();
                _streamWriter.Dispose();
                GrabarEventViewer("Numero de Error: " + Convert.ToString(err.Number) + "\r\n" + "Descripcion: " + pEx.Message + "\r\n" + "Source: " + pEx.Source + "\r\n" + "StackTrace: " + pEx.StackTrace, Modulo);
                pAdd = true;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                FileStream streamW = new FileStream(System.AppDomain.CurrentDomain.BaseDirectory + ARCHIVO_LOCAL_ERROR, FileMode.OpenOrCreate);
                streamW.Close();
                streamW.Dispose();
                StreamWriter streamToCsv = new StreamWriter(System.AppDomain.CurrentDomain.BaseDirectory + ARCHIVO_LOCAL_ERROR, true);
                streamToCsv.WriteLine("-------------------------------------------------------------------------------------------------------------------");
                streamToCsv.WriteLine("Numero de Error: " + Convert.ToString(err.Number) + "\r\n" + "Descripcion: " + pEx.Message + "\r\n" + "Source: " + pEx.Source + "\r\n" + "StackTrace: " + pEx.StackTrace);
                streamToCsv.WriteLine("-------------------------------------------------------------------------------------------------------------------" + "\r\n" + "\r\n");
                streamToCsv.Close();
                streamToCsv.Dispose();
                ProjectData.ClearProjectError();
            }
            finally
            {
                EventLogs = null;
                oEvent = null;
                tmsSerializador = null;
                _streamWriter = null;
                _streamReader = null;
                myFile = null;
                GC.Collect();
            }

            return pAdd;
        }

        public bool AddLog(BPMSuite.Common.Entities.LogEntity.LogEntity logEntity)
        {
            bool pAdd = false;
            ConfigurationManager.Engine lcEngConfig = new ConfigurationManager.Engine();
            string LogFile;
            string LogFileName;
            string LogFileExt;
            string LogFileSize;
            string LogPath;

            Jalrevik.LogManager.Events EventLogs = new Jalrevik.LogManager.Events();
            Jalrevik.LogManager.Event oEvent = new Jalrevik.LogManager.Event();
            XmlSerializer tmsSerializador = new XmlSerializer(EventLogs.GetType());

            ConfigurationManager.Engine config = new ConfigurationManager.Engine();

            LogFile = "";
            LogFileName = "";
            LogFileExt = "";
            LogFileSize = "";
            LogPath = "";

            EventLogs = new Jalrevik.LogManager.Events();
            oEvent = new Jalrevik.LogManager.Event();
            tmsSerializador = new XmlSerializer(EventLogs.GetType());

            LogFile = config.GetKey("LogFile", "JalrevikConfigurations/ServicesBAM");
            LogFileName = config.GetKey("LogFileName", "JalrevikConfigurations/ServicesBAM");
            LogFileExt = config.GetKey("LogFileExt", "JalrevikConfigurations/ServicesBAM");
            LogFileSize = config.GetKey("LogFileSize", "JalrevikConfigurations/ServicesBAM");

            string today = "_" + DateTime.Now.ToString("yyyyMMdd");
            LogPath = LogFile + "\\" + LogFileName + today + "." + LogFileExt;

            try
            {
                if (File.Exists(LogPath))
                {
                    FileStream myFile = new FileStream(LogPath, FileMode.Open);

                    if (myFile.Length >= Conversions.ToDouble(LogFileSize))
                    {
                        int fileLength = checked((int)myFile.Length);
                        int expectedLength = checked((int)Math.Round(Conversions.ToDouble(LogFileSize) - Conversions.ToDouble(LogFileSize) * 25 / 100, 0));

                        myFile.Close();
                        myFile.Dispose();

                        while (fileLength >= expectedLength)
                        {
                            using (StreamReader reader = new StreamReader(LogPath))
                            {
                                EventLogs = (Jalrevik.LogManager.Events)tmsSerializador.Deserialize(reader);
                            }
                            for (short i = 0; i <= 4; i++)
                            {
                                EventLogs.Remove(0);
                            }

                            using (StreamWriter writer = new StreamWriter(LogPath))
                            {
                                tmsSerializador.Serialize(writer, EventLogs);
                            }


                            myFile = new FileStream(LogPath, FileMode.Open);
                            fileLength = checked((int)myFile.Length);
                            myFile.Close();
                            myFile.Dispose();

                        }
                    }
                    else
                    {
                        myFile.Close();
                        myFile.Dispose();
                    }
                }
                else
                {
                    using (StreamWriter myStream = new StreamWriter(LogPath))
                    {
                        tmsSerializador.Serialize(myStream, EventLogs);
                    }
                }
                using (StreamReader myFile = new StreamReader(LogPath))
                {
                    EventLogs = (Jalrevik.LogManager.Events)tmsSerializador.Deserialize(myFile);

                    oEvent.Error.ErrDescription = logEntity.Exception.Message;
                    oEvent.Error.ErrHelpContext = Conversions.ToString(logEntity.ErrorObject.HelpContext);
                    oEvent.Error.ErrHelpFile = logEntity.ErrorObject.HelpFile;
                    oEvent.Error.ErrId = Conversions.ToString(logEntity.ErrorObject.Number);
                    oEvent.Error.ErrLastDllError = Conversions.ToString(logEntity.ErrorObject.LastDllError);
                    oEvent.Error.ErrSource = logEntity.Exception.StackTrace;
                    oEvent.Properties.UsrId = "";
                    oEvent.Properties.Type = Conversions.ToString(0);
                    oEvent.Properties.Date = Conversions.ToString(DateTime.Now);
                    oEvent.Properties.Description = logEntity.ErrorObject.Description;
                    oEvent.Source.TrxId = Conversions.ToString(0);
                    oEvent.Source.SourceId = logEntity.Module;
                    oEvent.Source.SourceDescription = logEntity.Exception.Source;
                    EventLogs.Add(oEvent);
                    myFile.Dispose();
                }

                using (StreamWriter myStream = new StreamWriter(LogPath))
                {
                    tmsSerializador.Serialize(myStream, EventLogs);
                }

                GrabarEventViewer("Numero de Error: " + Convert.ToString(logEntity.ErrorObject.Number) + "\r\n" + "Descripcion: " + logEntity.Exception.Message + "\r\n" + "Source: " + logEntity.Exception.Source + "\r\n" + "StackTrace: " + logEntity.Exception.StackTrace, logEntity.Module);
                pAdd = true;

            }
            catch (IOException)
            {
                Thread.Sleep(500);
                SendToMessageQueue(logEntity);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                FileStream streamW = new FileStream(System.AppDomain.CurrentDomain.BaseDirectory + ARCHIVO_LOCAL_ERROR, FileMode.OpenOrCreate);
                streamW.Close();
                streamW.Dispose();
                StreamWriter streamToCsv = new StreamWriter(System.AppDomain.CurrentDomain.BaseDirectory + ARCHIVO_LOCAL_ERROR, true);
                streamToCsv.WriteLine("-------------------------------------------------------------------------------------------------------------------");
                streamToCsv.WriteLine("Numero de Error: " + Convert.ToString(Information.Err().Number) + "\r\n" + "Descripcion: " + ex.Message + "\r\n" + "Source: " + ex.Source + "\r\n" + "StackTrace: " + ex.StackTrace);
                streamToCsv.WriteLine("-------------------------------------------------------------------------------------------------------------------" + "\r\n" + "\r\n");
                streamToCsv.Close();
                streamToCsv.Dispose();
                ProjectData.ClearProjectError();
            }
            finally
            {
                EventLogs = null;
                oEvent = null;
                tmsSerializador = null;
                GC.Collect();
            }

            return pAdd;
        }

        public bool GrabarEventViewer(string Mensaje, string Modulo)
        {
            bool pGraba;
            if (!EventLog.SourceExists(Modulo))
            {
                EventLog.CreateEventSource(Modulo, "Application");
            }
            EventLog el = new EventLog();
            el.Source = Modulo;
            if (el.Log == "Application")
            {
                el.WriteEntry(Mensaje, EventLogEntryType.Error);
            }
            pGraba = true;
            return pGraba;
        }

        public static bool SendToMessageQueue(BPMSuite.Common.Entities.LogEntity.LogEntity logEnt)
        {
            return SendToMessageQueue(logEnt, ".\\private$\\JalrevikLogManager");
        }

        public static bool SendToMessageQueue(BPMSuite.Common.Entities.LogEntity.LogEntity logEnt, string szPath)
        {
            bool pGraba = false;
            try
            {
                // recibirá el logentity y es el que irá serializado
                // que se dispondrá en el message Queue
                MessageQueue mq = new MessageQueue(szPath);
                // The read filter LookupId is left out: Mono's System.Messaging lacks it and a send reads nothing.
                mq.Send(logEnt, "LogEntity at " + DateTime.Now.ToShortDateString());

                pGraba = true;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                FileStream streamW = new FileStream(System.AppDomain.CurrentDomain.BaseDirectory + ARCHIVO_LOCAL_ERROR, FileMode.OpenOrCreate);
                streamW.Close();
                streamW.Dispose();
                StreamWriter streamToCsv = new StreamWriter(System.AppDomain.CurrentDomain.BaseDirectory + ARCHIVO_LOCAL_ERROR, true);
                streamToCsv.WriteLine("-------------------------------------------------------------------------------------------------------------------");
                streamToCsv.WriteLine("Numero de Error: " + Convert.ToString(Information.Err().Number) + "\r\n" + "Descripcion: " + ex.Message + "\r\n" + "Source: " + ex.Source + "\r\n" + "StackTrace: " + ex.StackTrace);
                streamToCsv.WriteLine("---\\/-----\\/--- ERROR A SER GRABADO EN MSGQUEUE ---\\/-----\\/---\\/-----\\/---\\/-----\\/---\\/-----\\/---\\/-----\\/---\\/--");
                streamToCsv.WriteLine("Numero de Error: " + Convert.ToString(logEnt.ErrorObject.Number) + "\r\n" + "Descripcion: " + logEnt.Exception.Message + "\r\n" + "Source: " + logEnt.Exception.Source + "\r\n" + "StackTrace: " + logEnt.Exception.StackTrace);
                streamToCsv.WriteLine("-------------------------------------------------------------------------------------------------------------------" + "\r\n" + "\r\n");
                streamToCsv.Close();
                streamToCsv.Dispose();
                ProjectData.ClearProjectError();
            }
            finally
            {
                GC.Collect();
            }
            return pGraba;
        }
    }
}
