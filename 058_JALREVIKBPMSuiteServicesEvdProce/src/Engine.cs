/*
 * Drains the queue of pending dispatcher commands. Process reads every command from the database
 * and routes each one by the CmdType in its XML definition. A command above the configured attempt
 * limit is marked failed. ACTDUE commands are first checked against their process instance by
 * PreProcessCommand and then scheduled through EvdDspCmdActDue; every other type goes to
 * EvdDspCmdSingle. A command is removed from the queue only when it succeeds or its instance is
 * gone or no longer active. Otherwise its definition is rewritten or left as it is, so it stays
 * queued.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using log4net;
using JALREVIK.BPMSuite.Common.Common.Entities;
using JALREVIK.BPMSuite.Services.EvdData;
using JALREVIK.BPMSuite.Services.EvdGenerator;

namespace JALREVIK.BPMSuite.Services.EvdProcessor
{
  public class Engine
  {
    /// <summary>
    /// Both checks run before the database is touched, so a missing configuration fails the whole
    /// call with an exception instead of per command.
    /// </summary>
    public static void Process(ConfigurationEVD pConfigurationEVD, ILog pLog)
    {
      List<EvdCommand> Commands = new List<EvdCommand>();

      if (pConfigurationEVD == null)
      {
                throw new Exception("El parametro 'pConfiguration' es nulo");
      }

            if (String.IsNullOrWhiteSpace(pConfigurationEVD.ConnectionString))
      {
                throw new Exception("No se ha establecido la cadena de conexión en el parametro 'pConfiguration'");
      }
      // The null-or-empty test below makes an empty result a quiet no-op.
      Commands = DataBase.GetCommands(pConfigurationEVD.ConnectionString);

      if (Commands != null && Commands.Any())
      {
                foreach (var evdCommand in Commands)
        {
          #region Proceso del comando
          XmlDocument cmdDefinition = null;
          try
          {
            cmdDefinition = evdCommand.CmdDefinitionAsXML;
            int cmdId = evdCommand.CmdId;

            // The test is strictly greater, so with a limit of 3 a command with 3 attempts is
            // still processed and one with 4 is marked failed. This runs before any XML is parsed,
            // so a command whose definition cannot be parsed can still be retired.
            if (evdCommand.CmdInvalidAttemps > pConfigurationEVD.InvalidAttemps)
            {
              DataBase.AddCommandFailed(cmdId, pConfigurationEVD.ConnectionString);
              continue; //Saltar además al siguiente comando pendiente.
            }

            // A missing node throws NullReferenceException and non-numeric ids throw
            // FormatException. Both are caught below, so that command is only logged and stays
            // queued.
            string CmdType = cmdDefinition.SelectSingleNode("/EvtDispatcherCommandDefinition/CmdType").InnerText.ToUpper();

            long PngId = long.Parse(cmdDefinition.SelectSingleNode("//SourceData/BPE/PngId").InnerText);
            long VersionId = long.Parse(cmdDefinition.SelectSingleNode("//SourceData/BPE/VersionId").InnerText);
            long SubProId = long.Parse(cmdDefinition.SelectSingleNode("//SourceData/BPE/SubProId").InnerText);
            long ActId = long.Parse(cmdDefinition.SelectSingleNode("//SourceData/BPE/ActId").InnerText);
            long InsId = long.Parse(cmdDefinition.SelectSingleNode("//SourceData/BPE/InsId").InnerText);

            // For types other than ACTDUE this returns true at once. For ACTDUE it may already
            // have deleted the command when the instance is missing or inactive.
            if (!PreProcessCommand(PngId, VersionId, SubProId, ActId, InsId, cmdId, CmdType, pConfigurationEVD.ConnectionString, true))
            {
              continue; // Error o no pasa las condiciones iniciales.
            }
            // When the ACTDUE branch returns false, nothing is written back and the command stays
            // as it was.
            if (CmdType != "ACTDUE")
            {
              string pUsrId = cmdDefinition.SelectSingleNode("/EvtDispatcherCommandDefinition/UsrId").InnerText;

              // The definition is passed by ref, so changes made by the single-command processor
              // are what UpdateCommand stores on failure.
              if (EvdDspCmdSingle.Process(ref cmdDefinition, CmdType, pUsrId, pConfigurationEVD.ConnectionString))
              {
                DataBase.RemoveCommand(cmdId, pConfigurationEVD.ConnectionString); // OK ya esta procesado
              }
              else
              {
                UpdateCommand(cmdId, cmdDefinition, pConfigurationEVD.ConnectionString); // Error
              }
            }
            else if (ProcessCommand(cmdDefinition, PngId, VersionId, SubProId, ActId, InsId, cmdId, CmdType, pConfigurationEVD.UseHolidays, pConfigurationEVD.ConnectionString))
            {
              DataBase.RemoveCommand(cmdId, pConfigurationEVD.ConnectionString); // OK ya esta procesado
            }
          }
          catch (Exception ex)
          {
            // The error is only logged and the loop moves to the next command; the failing command
            // is neither removed nor updated.
            pLog.Error(ex.Message, ex);
          }
          #endregion
        }
      }
    }

    /// <summary>
    /// The XML is stored as UTF-16 bytes (Encoding.Unicode), the same encoding used for the due
    /// log.
    /// </summary>
    private static void UpdateCommand(int pCmdId, XmlDocument pCmdDefinition, string pConnectionString)
    {
      DataBase.UpdateCommand(pCmdId, System.Text.Encoding.Unicode.GetBytes(pCmdDefinition.OuterXml), pConnectionString);
    }

    private static bool ProcessCommand(XmlDocument CmdDefinition, long pPngId, long pVersionId, long pSubProId, long pActId, long pInsId, long CmdId, string CmdType, int UseHolidays, string pConnectionString)
    {
      // The user id is passed as an empty string, and the command id is not forwarded.
      return EvdDspCmdActDue.Process(CmdDefinition, pPngId, pVersionId, pSubProId, pActId, pInsId, CmdType, "", UseHolidays, pConnectionString);
    }

    /// <summary>
    /// Returns true when the command may run now. When CmdId is nonzero, it deletes the queued
    /// command whose instance no longer exists or is not active. A CmdId of 0 performs only the
    /// check. With CheckISPALock false, an ISPA lock does not hold the command back.
    /// </summary>
    public static bool PreProcessCommand(long pPngId, long pVersionId, long pSubProId, long pActId, long pInsId, long piCmdId, string CmdType, string pConnectionString, bool CheckISPALock)
    {
      if (CmdType != "ACTDUE")
      {
        return true;
      }
      var bpeEn = Common.DAC.BprInstSubProActivity.BPI_EN_InstanceGetOne(pPngId, pVersionId, pSubProId, pActId, pInsId);

      // Returning false after the delete makes Process skip the command without any further work.
      if (bpeEn == null) // La Instancia ya no existe
      {
        if (piCmdId != 0)
        {
          DataBase.RemoveCommand(piCmdId, pConnectionString);
        }
        return false;
      }

      // A locked active instance returns false without deleting, so the command remains for a
      // later run.
      if (bpeEn.ISPAState == 1)
      {
        if (CheckISPALock)
        {
          if (bpeEn.ISPALock == 1)
          {
            return false; // No se puede procesar aun, hay bloqueos pendientes.
          }
        }
        return true; // Esta activa y no tiene bloqueos
      }

      // Any ISPAState other than 1 is handled like a missing instance.
      if (piCmdId != 0)
      {
        DataBase.RemoveCommand(piCmdId, pConnectionString);
      }
      return false; // La Instancia no esta activa (debido a que ha sido abortada)
    }
  }
}
