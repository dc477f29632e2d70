/*
 * One weekday's working window; WeekDay 0 marks a non-working day.
 */
namespace JALREVIK.BPMSuite.Services.EvdProcessor
{
  public class WorkDay
  {
    public int WeekDay;
    public double StartWorkTime;
    public double EndWorkTime;
  }
}
