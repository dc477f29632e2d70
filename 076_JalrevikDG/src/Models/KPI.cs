/*
 * Holds a KPI's current value, its history and its value ranges, and derives display strings from
 * them. CurrentValueRange finds the first range that contains the current value. CurrentColor,
 * CurrentIcon and CurrentProgressColor map that range to CSS classes or colors. ValueRangeAsString
 * writes the ranges as "type:min:max" joined by "#", and its setter parses that format back. The
 * historical properties turn ValueList into comma-separated values and date labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Jalrevik.DG.Models
{
    public class KPI
    {
        //KPI info
        public int KpiId { get; set; }
        public string Name { get; set; }

        //Current Values
        public float CurrentValue { get; set; }
        public DateTime CurrentValueDate { get; set; }

        //Historical Values
        public DateTime HistoricalStartDate { get; set; }
        public DateTime HistoricalEndDate { get; set; }
        /// <summary>
        /// Returns 0 when ValueList is null, unlike the historical array properties below, which
        /// read it directly.
        /// </summary>
        public int HistoricalCount
        {
            get
            {
                if (this.ValueList != null)
                {
                    return this.ValueList.Count();
                }
                return 0;
            }
        }

        
        public string HistoricalStartDateFormarted
        {
            get
            {
                return this.HistoricalStartDate.ToString("yyyy-MM-dd");
            }
        }
        public string HistoricalEndDateFormarted
        {
            get
            {
                return this.HistoricalEndDate.ToString("yyyy-MM-dd");
            }
        }
        public string CurrentValueDateShort
        {
            get { return this.CurrentValueDate.ToString("dd/MM/yy HH:mm"); }
        }
        public ValueRangeType CurrentValueRange
        {
            get
            {
                int min;
                int max;
                // ValueRange must be non-null here; a null list throws instead of yielding
                // NotDefined.
                foreach (KPIValueRange varVR in this.ValueRange)
                {
                    // A negative bound means open-ended. For example, Min -1 and Max 50 match any
                    // value up to 50, and Min 80 and Max -1 match 80 and above.
                    min = varVR.Min < 0 ? int.MinValue : varVR.Min;
                    max = varVR.Max < 0 ? int.MaxValue : varVR.Max;
                    // Both bounds are inclusive and the first matching range wins. With ranges
                    // 0:50 then 50:80, a value of 50 takes the first range's type.
                    if ((this.CurrentValue >= min) && (this.CurrentValue <= max))
                    {
                        return varVR.Type;
                    }
                }

                // Reached when the list is empty or no range contains the value.
                return ValueRangeType.NotDefined;
            }
        }
        public string CurrentColor
        {
            get
            {
                switch (this.CurrentValueRange)
                {
                    case ValueRangeType.Normal:
                        return "info-box-icon bg-green";
                    case ValueRangeType.Alert:
                        return "info-box-icon bg-yellow";
                    case ValueRangeType.Critical:
                        return "info-box-icon bg-red";
                    // NotDefined has no body and falls through to the default blue class.
                    case ValueRangeType.NotDefined:

                    default:
                        return "info-box-icon bg-blue";
                }

            }
        }
        public string CurrentIcon
        {
            get
            {
                switch (this.CurrentValueRange)
                {
                    case ValueRangeType.Normal:
                        return "fa fa-check";
                    case ValueRangeType.Alert:
                        return "fa fa-warning";
                    case ValueRangeType.Critical:
                        return "fa fa-close";
                    // NotDefined shares the default check icon, so it looks the same as Normal.
                    case ValueRangeType.NotDefined:
                    default:
                        return "fa fa-check";
                }
            }
        }
       



        //HistoricalValues
        public KPIHistoricalType HistoricalType { get; set; }
        public KPIRealTimeType RealTimeType { get; set; }
        public List<KPIValues> ValueList { get; set; }

        ///Visualization options

        //Ranges
        public List<KPIValueRange> ValueRange { get; set; } 
        
        public string ValueRangeAsString 
        { 
            get
            {
                // Stays empty when ValueRange is null or empty. For example, ranges (1, 0, 50) and
                // (2, 51, -1) give "1:0:50#2:51:-1".
                string strRanges = "";

                if (this.ValueRange != null)
                {
                    foreach (KPIValueRange varVR in this.ValueRange)
                    {
                        if (!string.IsNullOrEmpty(strRanges))
                        {
                            strRanges += "#";
                        }
                        strRanges += string.Format("{0}:{1}:{2}", ((int)varVR.Type), varVR.Min, varVR.Max);
                    }
                }
                return strRanges;
            }
            set
            {
                // Parsed ranges are appended to any already present, so setting the string twice
                // duplicates them.
                if (this.ValueRange == null)
                {
                    this.ValueRange = new List<KPIValueRange>();
                }

                if (!string.IsNullOrWhiteSpace(value))
                {
                    // The trailing "#" and the whitespace check make empty segments, such as a
                    // trailing or doubled separator, harmless.
                    foreach (string varS in (value + "#").Split('#'))
                    {
                        if (!string.IsNullOrWhiteSpace(varS))
                        {
                            // The appended ":" means "1" splits to two parts and is skipped. "1:0"
                            // splits to three parts with an empty third, which passes the check,
                            // and int.Parse of the empty string then throws FormatException. Parts
                            // after the third are ignored.
                            string[] arrValues = (varS + ":").Split(':');
                            if ((arrValues.Length > 2) && (!string.IsNullOrWhiteSpace(arrValues[0])))
                            {
                                this.ValueRange.Add(new KPIValueRange
                                {
                                    Type = (ValueRangeType)int.Parse(arrValues[0]),
                                    Min = int.Parse(arrValues[1]),
                                    Max = int.Parse(arrValues[2]),
                                });
                            }
                        }
                    }
                }

            }            
        } 

        public string Params { get; set; }

        public string CurrentProgressStyle
        {
            get
            {
                int intMax = 0;
                if (this.ValueRange != null)
                {
                    foreach (KPIValueRange varVR in ValueRange)
                    {
                        // Negative bounds (open-ended) never raise intMax above 0.
                        intMax = Math.Max(intMax, Math.Max(varVR.Min, varVR.Max));
                    }
                }

                intMax = Math.Max(intMax, (int)this.CurrentValue);

                // Rounds up to the next power of ten by digit count. For example, a largest bound
                // of 80 and a value of 45.6 give "80", then "100", then 45.6 × 100 / 100 rounds to
                // "46%". A nine-digit or longer intMax gives a number too large for int, so
                // int.Parse throws OverflowException.
                intMax = int.Parse(1 + new string('0', intMax.ToString().Length));


                if ((this.CurrentValue == 0) && (intMax == 0))
                {
                    return "100%";                
                }

                return Math.Round((this.CurrentValue*100)/intMax, 0).ToString() + "%";
            }            
        }

        public string CurrentProgressColor
        {
            get
            {
                switch (this.CurrentValueRange)
                {
                    case ValueRangeType.Normal:
                        return "green";
                    case ValueRangeType.Alert:
                        return "#f39c12";
                    case ValueRangeType.Critical:
                        return "red";
                    case ValueRangeType.NotDefined:

                    default:
                        return "bg-blue";
                }

            }
        }
        /// <summary>
        /// Gets the historical value list to print as a comma separated value
        /// </summary>
        public string HistoricalValuesArray
        {
            get
            {
              
                // Values are joined with their default string form in order, matching the label
                // list position by position.
                List<float> myValueList = this.ValueList.Select(temp => temp.Value).ToList();
                return string.Join(",", myValueList);

            }
        }

        public string HistoricalLabelArray
        {
            get
            {
                List<string> myValueList = this.ValueList.Select(temp => temp.Date.ToString("dd/MM HH:mm")).ToList();

                if (myValueList.Count > 10)
                {
                    // Keeps about ten labels: index 0 and every multiple of the step stay, and the
                    // rest are blanked. For example, 25 points give a step of 2, so 13 labels
                    // remain. Blanking instead of removing keeps the label count equal to the
                    // value count.
                    int intStep = myValueList.Count / 10;
                    for (int i = 1; i < myValueList.Count; i++)
                    {
                        if (i % intStep != 0)
                        {
                            myValueList[i] = "";
                        }
                    }
                }
                return string.Join(",", myValueList);

            }
        }

    }


    public class KPIValues
    {
        public float Value { get; set; }
        public DateTime Date { get; set; }
    }
    /// <summary>
    /// A negative Min or Max is read by CurrentValueRange as an open bound.
    /// </summary>
    public class KPIValueRange
    {
        public ValueRangeType Type { get; set; }
        public int Max { get; set; }
        public int Min { get; set; }
    }


}
