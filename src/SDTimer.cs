using System.Diagnostics;

namespace DraviLix
{
    /// <summary>
    /// A named stopwatch for timing a step of a surface update; the elapsed time is written to
    /// the debug output when it stops.
    /// </summary>
    public class SDTimer
    {
        private string m_strName;
        private Stopwatch m_Stopwatch = new Stopwatch();

        public SDTimer(string _Name, Autodesk.Revit.ApplicationServices.Application _Application)
        {
            m_strName = _Name;
        }

        public void Start()
        {
            m_Stopwatch.Restart();
        }

        public void Stop()
        {
            m_Stopwatch.Stop();
            Debug.WriteLine(m_strName + ": " + m_Stopwatch.ElapsedMilliseconds + " ms");
        }
    }
}
