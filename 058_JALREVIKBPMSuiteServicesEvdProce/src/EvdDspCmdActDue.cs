/*
 * Prepares and submits the scheduled job for an ACTDUE command. Process copies the command's
 * SourceData and its whole XML into a single-run scheduler job, asks GetDueDate for the deadline,
 * and writes that deadline as a DueLog on the activity. It then hands the job and the deadline to
 * EvdCnnOledb. GetDueDate reads the working week, the start moment, the amount and the unit from
 * SourceData/BPE/Due, then counts forward across working days, asking CheckHolidays about each
 * date. GetDueControlScript builds VBScript text that passes a command definition to a COM
 * component.
 */
using System;
using System.Xml;
using JALREVIK.BPMSuite.Common.Common;
using JALREVIK.BPMSuite.Common.Common.Entities;
using JALREVIK.BPMSuite.Common.DAC;
using JALREVIK.BPMSuite.Services.EvdData;
using JALREVIK.BPMSuite.Services.EvdGenerator;

namespace JALREVIK.BPMSuite.Services.EvdProcessor
{
  public class EvdDspCmdActDue
  {
    /// <summary>
    /// Process fills DateValue and TimeValue with CDATA sections holding the formatted deadline.
    /// </summary>
    private const string TemplateDomDue = @"<DueLog><DueTime><DateValue/><TimeValue/></DueTime></DueLog>";

    /// <summary>
    /// The skeleton is a job of schedule type SINGLE whose Script declares VBScript. Process
    /// appends SourceData under the root, and EvalCode and EVDDUE under Script.
    /// </summary>
    private const string TemplateDOMRetorno =
    @"<EvtDispatcherConsumerCommandDefinition><FreeDefinition><Scheduler><Job><Schedule><Type><![CDATA[SINGLE]]></Type></Schedule><RobotScript><Script><Language><![CDATA[VBScript]]></Language></Script></RobotScript></Job></Scheduler></FreeDefinition></EvtDispatcherConsumerCommandDefinition>";

    /// <summary>
    /// Returns the result of EvdCnn_Process. The due log is written to the activity before that
    /// call, so it is stored even when the submission returns false.
    /// </summary>
    internal static bool Process(XmlDocument CmdDefinition,
                                       long pPngId,
                                       long pVersionId,
                                       long pSubProId,
                                       long pActId,
                                       long pInsId,
                                       string pCmdType,
                                       string pUsrId, int UseHolidays,
                                       string pCnnString)
    {
      #region Añadimos -> Nodo Evalcode y un nodo que contiene CmdDefinition.

      XmlDocument domRetorno = new XmlDocument();
      domRetorno.LoadXml(TemplateDOMRetorno);
      XmlElement py = domRetorno.DocumentElement;


      // The same SourceData node feeds both the copy placed in the job and the due-date
      // calculation.
      XmlNode nodoSource = CmdDefinition.DocumentElement.SelectSingleNode("SourceData");

      py.AppendChild(XMLFunctions.CloneNode(domRetorno, nodoSource, "SourceData"));

      string evalCode = "";

      XmlElement oNodeEvalCode = domRetorno.CreateElement("EvalCode");
      oNodeEvalCode.InnerText = evalCode;
      py.SelectSingleNode("FreeDefinition/Scheduler/Job/RobotScript/Script").AppendChild(oNodeEvalCode);

      XmlElement oNodeCmdDefinition = domRetorno.CreateElement("EVDDUE");
      // Assigning InnerText embeds the whole command XML as escaped text rather than as child
      // elements.
      oNodeCmdDefinition.InnerText = CmdDefinition.OuterXml;
      py.SelectSingleNode("FreeDefinition/Scheduler/Job/RobotScript/Script").AppendChild(oNodeCmdDefinition);

      DateTime dueDate = GetDueDate(nodoSource, UseHolidays, pCnnString);

      string vDueDate = DateFunctions.FormatDateTimeToDateLong(dueDate);
      string vDueTime = DateFunctions.FormatDateTimeToTimeLong(dueDate);

      var xmlDueDoc = new XmlDocument();
      xmlDueDoc.LoadXml(TemplateDomDue);
      xmlDueDoc.DocumentElement.SelectSingleNode("DueTime/DateValue").AppendChild(xmlDueDoc.CreateCDataSection(vDueDate));
      xmlDueDoc.DocumentElement.SelectSingleNode("DueTime/TimeValue").AppendChild(xmlDueDoc.CreateCDataSection(vDueTime));
      // The due log is written as UTF-16 bytes.
      BprInstSubProActivity.EVD_CP_ActivitySetDueLog(pInsId, pPngId, pSubProId, pActId, pVersionId,
                                                     System.Text.Encoding.Unicode.GetBytes(xmlDueDoc.OuterXml), pCnnString);
      return EvdCnnOledb.EvdCnn_Process(pCnnString, domRetorno, "SCH", 0, dueDate, "", pInsId);
      #endregion
    }

    /// <summary>
    /// Combines an OLE Automation start date and time with an amount in one of four units, and
    /// returns the deadline that many working units later. Only WorkDay entries present in the XML
    /// count as working days. When UseHolidays is 1, database holidays are also skipped.
    /// </summary>
    private static DateTime GetDueDate(XmlNode pNodeSourceData, int UseHolidays, string pCnnString)
    {
      // Slot 0 is never filled; slots 1 to 7 hold WeekPosition values and are indexed by
      // DateFunctions.WeekDay. A position without a WorkDay node keeps WeekDay 0, which every loop
      // below treats as a non-working day.
      WorkDay[] WeekDays = new WorkDay[8];
      for (int i = 1; i <= 7; i++)
      {
        WeekDays[i] = new WorkDay();
      }

      bool areThereWorkDays = false;
      for (int i = 1; i <= 7; i++)
      {
        // Check if the Node exists.
        if (pNodeSourceData.SelectSingleNode("BPE/Due/WorkDays/WorkDay[WeekPosition='" + i.ToString() + "']") != null)
        {
          areThereWorkDays = true;
          WeekDays[i].WeekDay = int.Parse(pNodeSourceData.SelectSingleNode("BPE/Due/WorkDays/WorkDay[WeekPosition='" + i.ToString() + "']/WeekPosition").InnerText);
          WeekDays[i].StartWorkTime = DateFunctions.FormatDateLngToDbl(pNodeSourceData.SelectSingleNode("BPE/Due/WorkDays/WorkDay[WeekPosition='" + i.ToString() + "']/StartWorkTime").InnerText);
          WeekDays[i].EndWorkTime = DateFunctions.FormatDateLngToDbl(pNodeSourceData.SelectSingleNode("BPE/Due/WorkDays/WorkDay[WeekPosition='" + i.ToString() + "']/EndWorkTime").InnerText);
        }
      }

      // StartDate is a whole OLE Automation date. StartTime is added to it, so both are in the
      // same day-based scale.
      double StartDate = double.Parse(pNodeSourceData.SelectSingleNode("BPE/Due/StartTime/DateValue").InnerText);
      double StartTime = DateFunctions.FormatDateLngToDbl(pNodeSourceData.SelectSingleNode("BPE/Due/StartTime/TimeValue").InnerText);
      int iDueTime = int.Parse(pNodeSourceData.SelectSingleNode("BPE/Due/DueTime").InnerText);
      string Tipo = pNodeSourceData.SelectSingleNode("BPE/Due/UnitDueTime").InnerText;

      // Unit "1" is multiplied by 60 and then handled by branch "0", which counts minutes, so an
      // amount of 10 becomes 600.
      if (Tipo == "1")
      {
        Tipo = "0";
        iDueTime = iDueTime * 60;
      }

      // This early return skips the holiday adjustment at the end.
      if ((!areThereWorkDays) || (iDueTime == 0))
      {
        return DateTime.FromOADate(StartDate + StartTime);
      }

      DateTime DateLimit_Date = DateTime.MinValue;
      double DateLimit_Time = 0;

      DateTime DateFromPassed;
      DateFromPassed = DateTime.FromOADate(StartDate);

      switch (Tipo)
      {
        // AddMonths keeps the day of the month where it can and clamps otherwise, so Jan 31 plus 1
        // month gives the last day of February.
        case "3":
          //Months
          DateLimit_Date = DateFromPassed.AddMonths(iDueTime);
          DateLimit_Time = StartTime;
          break;
        case "2":
          // Working DAys
          DateTime curDate = DateTime.FromOADate(StartDate);
          int _iterator = 0;
          int _numWorDays = iDueTime;

          bool bFirstTime = true;
          bool bDifDay = false;
          int iDayOfWeek;

          while (_iterator < _numWorDays)
          {
            iDayOfWeek = DateFunctions.WeekDay(curDate);
            if ((WeekDays[iDayOfWeek].WeekDay != 0) && (CheckHolidays(curDate, UseHolidays, pCnnString) == 0))
            {
              // The First Time
              if (bFirstTime)
              {
                // The first working day counts only when the start is before its working hours, or
                // when it lies after the start date because the start date itself was not a
                // working day.
                if (StartTime < WeekDays[iDayOfWeek].StartWorkTime || curDate > DateFromPassed)
                {
                  _iterator = _iterator + 1;
                  bDifDay = true;
                }
                bFirstTime = false;
              }
              else
              {
                _iterator = _iterator + 1;
              }
            }
            // The date is not advanced after the last count, so curDate ends on the final counted
            // day.
            if (_iterator != _numWorDays)
            {
              curDate = curDate.AddDays(1);
            }
          }//While

          DateLimit_Date = curDate;

          iDayOfWeek = DateFunctions.WeekDay(curDate);
          // The deadline is the end of work on that day if the first day was counted or the start
          // is after closing time; otherwise it keeps the start time of day.
          if (bDifDay || StartTime > WeekDays[iDayOfWeek].EndWorkTime)
          {
            DateLimit_Time = WeekDays[iDayOfWeek].EndWorkTime;
          }
          else
          {
            // Es el mismo Dia.
            DateLimit_Time = StartTime;
          }

          break;
        case "0":
          //Days

          /////  STEP1. Add Working Days
          DateTime enddate = DateTime.FromOADate(StartDate);
          DateLimit_Date = DateTime.FromOADate(StartDate);

          int min1 = 0;
          double time1 = 0;
          int min = 0;
          DateTime lastday = DateTime.MinValue;

          int x = DateFunctions.WeekDay(DateFromPassed);
          while (x <= 7)
          {
            min1 = 0;

            if (WeekDays[x].WeekDay != 0)
            {
              // TheFirst Day
              if (WeekDays[x].WeekDay == DateFunctions.WeekDay(DateFromPassed))
              {
                if (StartTime < WeekDays[x].StartWorkTime)
                {
                  (min1) = (WeekDays[x].WeekDay);
                  (time1) = (WeekDays[x].StartWorkTime);
                  break; // exit while
                }
                else if (StartTime <= WeekDays[x].EndWorkTime)
                {
                  (min1) = (WeekDays[x].WeekDay);
                  (time1) = (StartTime);
                  break; // exit while
                }
              }
              else if (WeekDays[x].WeekDay > DateFunctions.WeekDay(DateFromPassed))
              {
                (min1) = (WeekDays[x].WeekDay);
                (time1) = (WeekDays[x].StartWorkTime);
                break; // exit while
              }
            }
            enddate = enddate.AddDays(1);
            x = x + 1;
          }//while

          DateLimit_Time = time1;
          bool _bFlagAdvance1 = false;
          // Step 2 subtracts each working, non-holiday day's minutes until the amount goes
          // negative. Example, with 9:00 to 17:00 weekdays, Monday 10:00 and 600 minutes: Monday
          // gives 480 - 60 = 420, leaving 180. Tuesday gives 480, leaving -300, so the time is
          // 17:00 - 300 min = 12:00 on Tuesday.
          while (iDueTime > 0)
          {
            x = 1;
            while (x <= 7)
            {
              min = 0;
              if (min1 != 0 && !_bFlagAdvance1)
              {
                x = min1;
                _bFlagAdvance1 = true;
                // -------------------------------------------------
                TimeSpan timespan = DateTime.FromOADate(time1).Subtract(DateTime.FromOADate(WeekDays[x].StartWorkTime));
                min = -1 * ((int)timespan.TotalMinutes);
              }
              if (WeekDays[x].WeekDay != 0 && lastday != enddate && CheckHolidays(enddate, UseHolidays, pCnnString) == 0)
              {
                TimeSpan timespan = DateTime.FromOADate(WeekDays[x].EndWorkTime).Subtract(DateTime.FromOADate(WeekDays[x].StartWorkTime));
                min = min + ((int)timespan.TotalMinutes);
                iDueTime = iDueTime - min;
              }

              // A negative remainder is how far before the end of work the deadline lies, so the
              // end time is moved back by it.
              if (iDueTime < 0)
              {
                DateTime oDateEndWork = DateTime.FromOADate(WeekDays[x].EndWorkTime);
                oDateEndWork = oDateEndWork.AddMinutes(iDueTime);
                DateLimit_Time = oDateEndWork.ToOADate();
                break; //Exit For
              }
              else
              {
                // Add Day
                enddate = enddate.AddDays(1);
                x = x + 1;
              }
            }//For
          }//While
          DateLimit_Date = enddate;
          break;
      } //Select Case


      //Aquí entiendo que añade las horas con los minutos que tiene que sumar (para pasarlo de timestamp a date)
      DateTime dateDueDate = DateTime.FromOADate(DateLimit_Date.ToOADate() + DateLimit_Time);
      // The shift is applied once, and the following day is not checked again.
      if (CheckHolidays(dateDueDate.Date, UseHolidays, pCnnString) == 1)
      {
        //Si dueDate cae en festivo, sale en evdprocess con error, por lo que le añadimos un día para que pueda procesar
        dateDueDate = dateDueDate.AddDays(1);
      }


      return dateDueDate;
    }

    /// <summary>
    /// With UseHolidays 1, returns 1 when the holiday lookup is positive and 0 otherwise. Any other
    /// setting is returned unchanged with no database call, so a setting of 0 makes no date a
    /// holiday.
    /// </summary>
    private static int CheckHolidays(DateTime fechaApuntada, int UseHolidays, string pCnnString)
    {
      if (UseHolidays == 1)
      {
        if ((DataBase.USR_HO_HolidaysSeek(fechaApuntada, pCnnString)) <= 0)
        {
          return 0;
        }
        else
        {
          return 1;
        }
      }
      else
        return UseHolidays;
    }

    /// <summary>
    /// Builds a VBScript Main that rebuilds the command XML in strDom line by line, creates the
    /// RbtBpeControlDue.Engine COM object, calls BPEControlDue with that text and releases the
    /// object.
    /// </summary>
    private static string GetDueControlScript(XmlDocument cmdDefinition)
    {
      string Script = "Function Main()" + Environment.NewLine +
                      "Dim objRbtBpeControlDue " + Environment.NewLine;

      // Doubling quotes escapes them for VBScript literals. Each line break is doubled before the
      // split, so "a", newline, "b" becomes the pieces "a", "" and "b".
      string[] lineas = cmdDefinition.OuterXml.Replace("\"", "\"\"").Replace(Environment.NewLine, Environment.NewLine + Environment.NewLine).Split(new[] { Environment.NewLine }, StringSplitOptions.None);

      string CmdDefinitionStrDom = "\t Dim strDom" + Environment.NewLine;

      foreach (var linea in lineas)
      {
        // Each piece becomes one statement that appends the piece followed by vbcrlf to strDom.
        CmdDefinitionStrDom = CmdDefinitionStrDom + "\t strDom = strDom & \"" + linea + "\" & vbcrlf " + Environment.NewLine;
      }
      Script = Script + CmdDefinitionStrDom + Environment.NewLine;

      Script = Script + Environment.NewLine +
      "      set objRbtBpeControlDue=CreateObject(\"RbtBpeControlDue.Engine\")" + Environment.NewLine +
      "      Call objRbtBpeControlDue.BPEControlDue(strDom)";



      Script = Script + Environment.NewLine +
      "'-------- Destroy ---------------------------------------------------------------" + Environment.NewLine +
      "Set objRbtBpeControlDue = Nothing" + Environment.NewLine;

      Script = Script + Environment.NewLine + "End Function";
      return Script;
    }
  }
}
