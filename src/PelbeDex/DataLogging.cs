/*
 * Writes CSV log files of sampled parameter values driven by a one-shot timer that is re-armed on
 * every tick, so it fires about once per second near the half-second mark. While logging, every
 * SamplePeriod-th tick appends one row built from the registered LogParameter objects.
 * StartLogging writes a title block, then StartSampling writes the name and unit header rows plus
 * the first sample, and Log ends the run through FinishLogging once NoOfSamples rows exist. Sample
 * count, period, the delayed-start flag and time, and the folder live in application settings and
 * are saved on each change, so a primed delayed start persists across restarts.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.IO;
using System.Threading;
using OEM_Info;
using RalsaRo;

namespace PelbeDex
{
    public class DataLogging
    {
        public String _FileName;
        protected bool _Logging;
        protected String _Title;
        protected int _LoopCount;
        protected int _SampleCount;
        protected List<LogParameter> _ParameterList;
        protected System.Timers.Timer _timer;


        public DataLogging()
        {
            _LoopCount = 0;
            _Logging = false;
            if(!Directory.Exists(_FilePath))
            {
                Directory.CreateDirectory(_FilePath);
            }
            // The name changes only once a minute, so two instances created in the same minute
            // share a file, and CreateLogFile then appends a new title block to it.
            _FileName = _FilePath + "\\" + DateTime.Now.ToString("dd-MM-yyyy HH-mm") + ".csv";
            _Title = null;
            _ParameterList = new List<LogParameter>();
            // Millisecond is 0 to 999, so the interval is 501 to 1500 ms; at 12:00:00.300 it is
            // 1200 ms, firing near 12:00:01.500.
            int interval = 1500 - DateTime.Now.Millisecond;
            _timer = new System.Timers.Timer(interval);
            _timer.Elapsed += new ElapsedEventHandler(_Timeout);
            // With AutoReset off the timer fires once, and each later Interval assignment re-arms
            // it for another single tick.
            _timer.AutoReset = false;
            _timer.Enabled = true;
        }

        protected void _Timeout(Object sender, ElapsedEventArgs e)
        {
            if (_Logging)
            {
                // With SamplePeriod 5 the counter runs 1, 2, 3, 4, 0, so a row is written on every
                // fifth tick.
                _LoopCount = (_LoopCount + 1) % _SamplePeriod;
                if (_LoopCount==0)
                {
                    Log();
                }
            }
            else if (_daPrimed && DateTime.Now>_datetime)
            {
                // A primed delayed start begins once the saved time has passed, using the saved
                // file name, title, count and period; the flag is then cleared and saved so it
                // fires only once.
                StartLogging();
                _daPrimed = false;
            }
            // Re-arming on every tick, logging or not, keeps the timer running for the life of the
            // object.
            int interval = 1500 - DateTime.Now.Millisecond;
            _timer.Interval = interval;
        }

        public bool IsLogging()
        {
            return _Logging;
        }

        public int StartLogging()
        {
            return StartLogging(_FileName, _Title, _NoOfSamples, _SamplePeriod);
        }

        // returns
        //     0: OK
        //     2: Failed to open file
        public int StartLogging(String FileName, String FileTitle, int NoOfSamples, int SamplePeriod)
        {
            // Sampling begins only if the title block was written; StartSampling returns 0, so the
            // result is 0 or 2.
            int r = CreateLogFile(FileName, FileTitle);
            if (r == 0)
            {
                r = StartSampling(NoOfSamples, SamplePeriod);
            }
            return r;
        }

        public int CreateLogFile(String FileName, String FileTitle)
        {
            _FileName = FileName;
            _Title = FileTitle;
            String tt;
            if (_Title != null)
            {
                tt = _Title;
            }
            else
            {
                tt = "";
            }
            String rr = "Date:," + DateTime.Now.ToString("dd/MM/yyyy");
            try
            {
                // A new file is created with UTF-8 encoding; an existing one gets another title
                // block, so several runs can share one file.
                if (!File.Exists(_FileName))
                {
                    File.WriteAllLines(_FileName, new string[] { tt, rr, "" }, System.Text.Encoding.UTF8);
                }
                else
                {
                    File.AppendAllLines(_FileName, new string[] { tt, rr, "" });
                }
            }
            catch (Exception)
            {
                return 2;
            }
            // Resetting here numbers the first data row as sample 0 and restarts the tick count
            // for the sample period.
            _SampleCount = 0;
            _LoopCount = 0;
            return 0;
        }

        // returns
        //     0: OK
        public int StartSampling(int NoOfSamples, int SamplePeriod)
        {
            // These assignments go through the settings-backed properties, so each one saves
            // settings.
            _NoOfSamples = NoOfSamples;
            _SamplePeriod = SamplePeriod;
            _Logging = true;
            // The header and first row are written at once rather than on the first timer tick.
            Header();
            Log();
            int interval = 1500 - DateTime.Now.Millisecond;
            _timer.Interval = interval;
            return 0;
        }

        // can be used to force the end of logging
        public void FinishLogging()
        {
            _Logging = false;
            try
            {
                if (File.Exists(_FileName))
                {
                    // The end marker lands in the third column, under the first parameter.
                    File.AppendAllLines(_FileName, new string[] { "," + "," + "ooOoo" }, System.Text.Encoding.UTF8);
                }
            }
            catch (Exception)
            {
            }
        }

        public void AddParameter(LogParameter param)
        {
            _ParameterList.Add(param);
        }

        public void ClearParameterList()
        {
            _ParameterList.Clear();
        }

        public void Log()
        {
            String s = "";
            // Each row is time, sample number, then every parameter value, each followed by a
            // comma, matching the header columns.
            s = s + (DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss") + ",";
            s = s + _SampleCount.ToString() + ",";
            foreach (LogParameter p in _ParameterList)
            {
                s = s + p.GetValueString() + ",";
            }
            try
            {
                File.AppendAllLines(_FileName, new string[] { s }, System.Text.Encoding.UTF8);
            }
            catch (Exception)
            {

            }
            // The count rises even when the write failed, so a failed row still counts toward
            // NoOfSamples.
            _SampleCount++;
            // With NoOfSamples 10, rows 0 to 9 are written and logging stops after the tenth; zero
            // or negative means no limit.
            if (_SampleCount >= _NoOfSamples && _NoOfSamples > 0)
            {
                FinishLogging();
            }
        }

        // special log entry - add extra text such as the event that triggered the log request
        public int LogText(String Text)
        {
            try
            {
                // The text is written as given, so any CSV columns must already be in it; returns
                // 1 on a write failure.
                File.AppendAllLines(_FileName, new string[] { Text }, System.Text.Encoding.UTF8);
            }
            catch (Exception)
            {
                return 1;
            }
            return 0;
        }

        // returns
        //     0: OK
        //     1: Failed to write file
        public int Header()
        {
            String s1 = "Time,Sample No.,";
            foreach (LogParameter p in _ParameterList)
            {
                s1 = s1 + p.GetNameString() + ",";
            }
            // The two leading empty cells keep units aligned under the parameter names, past the
            // Time and Sample No. columns.
            String s2 = ",,";
            foreach (LogParameter p in _ParameterList)
            {
                s2 = s2 + p.GetUnitsString() + ",";
            }
            try
            {
                File.AppendAllLines(_FileName, new string[] { s1, s2 }, System.Text.Encoding.UTF8);
            }
            catch (Exception)
            {
                return 1;
            }
            return 0;
        }

        public void SetTitle(String title)
        {
            _Title = title;
        }

        public int _NoOfSamples
        {
            get { return Properties.Settings.Default.NoOfSamples; }
            // Each setter saves settings immediately, so values persist across restarts.
            set { Properties.Settings.Default.NoOfSamples = value; Properties.Settings.Default.Save(); }
        }
        public int _SamplePeriod
        {
            get { return Properties.Settings.Default.SamplePeriod; }
            set { Properties.Settings.Default.SamplePeriod = value; Properties.Settings.Default.Save(); }
        }

        public bool _daPrimed
        {
            get { return Properties.Settings.Default.daPrimed; }
            set { Properties.Settings.Default.daPrimed = value; Properties.Settings.Default.Save(); }
        }

        public DateTime _datetime
        {
            get { return Properties.Settings.Default.daDateTime; }
            set { Properties.Settings.Default.daDateTime = value; Properties.Settings.Default.Save(); }
        }

        public String _FilePath
        {
            get
            {
                // The "Not set" value selects a default folder under the user's Documents folder
                // named after the program.
                if (String.Equals(Properties.Settings.Default.daFilePath, "Not set"))
                {
                    return Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" + OEM.ProgramName + " log files";
                }
                return Properties.Settings.Default.daFilePath;
            }
            set
            {
                Properties.Settings.Default.daFilePath = value; Properties.Settings.Default.Save();
            }
        }

    }

}
