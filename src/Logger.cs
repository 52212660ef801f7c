/*
 * Sends log calls to log4net and names the logger and the location after the method that called
 * into Logger, which it finds by walking the stack trace. Every public level method goes through
 * LogInt. LogInt first asks IsEnabled, so a disabled level costs one stack walk and no formatting.
 * It then formats the text with string.Format and wraps it with the location and the thread.
 * Timing methods keep a per-thread stack of start ticks: a start pushes one, a later Timing pops
 * one, and the elapsed span is put into the text or appended to it.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;
using System.Reflection;
using log4net;

namespace LCARS_Terminal
{
    public class Logger
    {
        /// <summary>
        /// ThreadStatic gives each thread its own stack, so timings on different threads never pop
        /// each other's start times. The field is null on every new thread, which is why the
        /// property creates it lazily.
        /// </summary>
        [ThreadStatic]
        private static Stack<long> measurementStartTimes;

        public Logger()
        {
        }

        /// <summary>
        /// Four placeholder tokens. Timing replaces TIME_ARGS[i] with args[i], so this order must
        /// match the args array built there.
        /// </summary>
        private static readonly string[] TIME_ARGS = new string[]
            { EncodedTextLoader7.DecodeString(508617944, 1171564968, 82152072), EncodedTextLoader7.DecodeString(749626365, 1171564964, 82152080), EncodedTextLoader7.DecodeString(596242401, 1171564982, 82152082), EncodedTextLoader7.DecodeString(1744986375, 1171564620, 82152086) };

        private static Stack<long> MeasurementStartTimes
        {
            get
            {
                if (measurementStartTimes == null)
                {
                    measurementStartTimes = new Stack<long>();
                }
                return measurementStartTimes;
            }
        }

        #region Log Methods
            public static void Fatal(string text, params object[] parameters)
            {
                LogInt(2, LogLevel.Fatal, text, parameters);
            }  
            
            public static void Error(string text, params object[] parameters)
            {
                LogInt(2, LogLevel.Error, text, parameters);
            }  
            
            public static void Exception(Exception ex, string text = null, params object[] parameters)
            {
                if (!string.IsNullOrEmpty(text))
                {
                    LogInt(2, LogLevel.Error, text, parameters);
                }
                // The exception goes out as a second Error entry. Its text also passes through
                // string.Format with no parameters, so if it contains braces the format fails and
                // the text is logged unchanged.
                LogInt(2, LogLevel.Error, ex.ToString());
            }  

            public static void Warn(string text, params object[] parameters)
            {
                LogInt(2, LogLevel.Warn, text, parameters);
            } 

            public static void Info(string text, params object[] parameters)
            {
                LogInt(2, LogLevel.Info, text, parameters);
            }

            public static void Debug(string text, params object[] parameters)
            {
                LogInt(2, LogLevel.Debug, text, parameters);
            }

            public static void Log(LogLevel logLevel, string text, params object[] parameters)
            {
                LogInt(2, logLevel, text, parameters);
            }

            /// <summary>
            /// Pushes a start time without logging anything; a later Timing call pops it.
            /// </summary>
            public static void TimingStart()
            {
                MeasurementStartTimes.Push(DateTime.Now.Ticks);
            }

            public static void TimingStart(string text, params object[] parameters)
            {
                Timing(true, LogLevel.Debug, text, parameters);
            }

            public static void TimingStart(LogLevel logLevel, string text, params object[] parameters)
            {
            Timing(true, logLevel, text, parameters);
        }

            public static void Timing(string text, params object[] parameters)
            {
                Timing(false, LogLevel.Debug, text, parameters);
            }

            public static void Timing(LogLevel logLevel, string text, params object[] parameters)
            {
                Timing(false, logLevel, text, parameters);
            }

            /// <summary>
            /// With start true, the pushed tick and the end are the same instant, so the span is
            /// zero. Otherwise the most recent start on this thread is popped, so nested starts and
            /// ends pair up last-in-first-out.
            /// </summary>
            private static void Timing(bool start, LogLevel logLevel, string text, params object[] parameters)
            {
                DateTime end = DateTime.Now;

                long startTicks;
                if (start)
                {
                    startTicks = end.Ticks;
                    MeasurementStartTimes.Push(startTicks);
                }
                else
                {
                    // With no pending start, startTicks is 0, so the span covers every tick from
                    // DateTime's zero up to now, and the start time shown is that of tick 0.
                    startTicks = MeasurementStartTimes.Count > 0 ? MeasurementStartTimes.Pop() : 0;
                }

                TimeSpan span = new TimeSpan(end.Ticks - startTicks);

                // The first two placeholders both receive the same span formatted with its unit;
                // the last two get the clock times of start and end.
                string[] args = new string[] {
                    FormatTimeSpan(span, true), 
                    FormatTimeSpan(span, true), 
                    new DateTime(startTicks).ToShortTimeString(), 
                    end.ToShortTimeString()};

                bool timeVarsInText = false;
                for (int i = 0; i < TIME_ARGS.Length; i++)
                {
                    if (text.IndexOf(TIME_ARGS[i]) >= 0)
                    {
                        text = text.Replace(TIME_ARGS[i], args[i]);
                        timeVarsInText = true;
                    }
                }

                // Only an end call whose text has no placeholders gets the elapsed time appended.
                // A start message without placeholders is logged as written.
                if (!timeVarsInText && !start)
                {
                    text = string.Format(EncodedTextLoader7.DecodeString(245178481, 1171564724, 82152078), text, args[0]);
                }

                LogInt(3, logLevel, text, parameters);
            }

            /// <summary>
            /// Looks up the log4net logger for the caller's declaring type, or Logger's own logger
            /// when no frame or type is found, and reports whether the level is on. A level outside
            /// the five listed returns false.
            /// </summary>
            public static bool IsEnabled(LogLevel logLevel)
            {
                StackTrace stack = new StackTrace();

                // When called from LogInt, frames 1 and 2 are LogInt and the public wrapper, so
                // frame 3 is the real caller; after Timing's extra frame it is frame 4.
                StackFrame frame = stack.GetFrame(1).GetMethod().Name.Equals(EncodedTextLoader7.DecodeString(958177113, 1171564710, 82152080)) ? stack.GetFrame(stack.GetFrame(3).GetMethod().DeclaringType == typeof(Logger) ? 4 : 3) : stack.GetFrame(1);
                MethodBase callingMethod = frame == null ? null : frame.GetMethod();
                Type callingType = callingMethod == null ? null : callingMethod.DeclaringType;
                ILog logger = callingType == null ? LogManager.GetLogger(typeof(Logger)) : LogManager.GetLogger(callingType);
  
                switch (logLevel)
                {
                    case LogLevel.Fatal:
                        return logger.IsFatalEnabled;
                    case LogLevel.Error:
                        return logger.IsErrorEnabled;
                    case LogLevel.Warn:
                        return logger.IsWarnEnabled;
                    case LogLevel.Info:
                        return logger.IsInfoEnabled;
                    case LogLevel.Debug:
                        return logger.IsDebugEnabled;
                    default:
                        return false;
                }
            }

            /// <summary>
            /// stackdepth counts frames up to the user method: 2 from the direct wrappers (LogInt,
            /// wrapper, caller) and 3 from Timing, which adds its own frame.
            /// </summary>
            private static void LogInt(int stackdepth, LogLevel logLevel, string text, params object[] parameters)
            {
                if (!IsEnabled(logLevel))
                {
                    return;
                }
                
                StackTrace stack = new StackTrace();
        
                // Frame 0 is normally LogInt; the name check decides between stackdepth and one
                // frame less. GetFrame returns null for an index past the stack, and the null
                // checks below handle that case.
                StackFrame frame = stack.GetFrame(0).GetMethod().Name.Equals(EncodedTextLoader7.DecodeString(2130523597, 1171564672, 82152080)) ? stack.GetFrame(stackdepth) : stack.GetFrame(stackdepth - 1);

                // A thread without a name adds an empty string, so the result still carries the
                // managed id.
                string thread = Thread.CurrentThread.Name + EncodedTextLoader7.DecodeString(1577742188, 1171564678, 82152094) + Thread.CurrentThread.ManagedThreadId;

                MethodBase callingMethod = frame == null ? null : frame.GetMethod();

                // location starts as null, and string concatenation treats null as empty. It ends
                // up as the type's full name, a separator and the method name, or a fixed fallback
                // when the method is unknown.
                String location = null;
                Type callingType = null;
                if (callingMethod != null)
                {
                    callingType = callingMethod.DeclaringType;
                    if (callingType != null)
                    {
                        location += callingType.FullName + EncodedTextLoader7.DecodeString(50172102, 1171564676, 82152094);
                    }
                }
                location += callingMethod == null ? EncodedTextLoader7.DecodeString(1398730789, 1171564714, 82152078) : callingMethod.Name;

                // A bad format string or mismatched parameters throws FormatException. The
                // exception is swallowed and the raw text is logged, so messages with literal
                // braces still get through.
                try
                {
                    text = string.Format(text, parameters);
                }
                catch
                {
                }

                ILog logger = callingType == null ? LogManager.GetLogger(typeof(Logger)) : LogManager.GetLogger(callingType);

                if (logger != null)
                {
                    switch (logLevel)
                    {
                        case LogLevel.Fatal:
                            logger.Fatal(FormatLogMessage(location, thread, text));
                            break;

                        case LogLevel.Error:
                            logger.Error(FormatLogMessage(location, thread, text));
                            break;

                        case LogLevel.Warn:
                            logger.Warn(FormatLogMessage(location, thread, text));
                            break;

                        case LogLevel.Info:
                            logger.Info(FormatLogMessage(location, thread, text));
                            break;

                        case LogLevel.Debug:
                            logger.Debug(FormatLogMessage(location, thread, text));
                            break;

                    }
                }
            }

            /// <summary>
            /// Puts location, thread and message into positions 0, 1 and 2 of a fixed template.
            /// </summary>
            private static string FormatLogMessage(string location, string thread, string text)
            {
                return string.Format(EncodedTextLoader7.DecodeString(995823095, 1171564788, 82152066), location, thread, text);
            }

        #endregion

        /// <summary>
        /// Chooses a format by magnitude, testing the largest first. MaxValue gets a fixed text.
        /// For 2.5 hours, TotalHours is 2.5, truncated to 2, with Minutes 30. From 11 to 59 minutes
        /// the hours slot is 0. From 1 to 10 minutes, 90 seconds gives Minutes 1 and Seconds 30.
        /// Under a minute, 45.25 seconds gives Seconds 45 and Milliseconds 250. includeUnit chooses
        /// between two suffix strings.
        /// </summary>
        private static string FormatTimeSpan(TimeSpan span, bool includeUnit = false)
        {
            if (span.Equals(TimeSpan.MaxValue))
            {
                return EncodedTextLoader7.DecodeString(339515903, 1171564620, 82152092);
            }
            if (span.TotalHours >= 1)
            {
                return string.Format(EncodedTextLoader7.DecodeString(1367056407, 1171564652, 82152124), (int) span.TotalHours, span.Minutes,
                                     includeUnit ? EncodedTextLoader7.DecodeString(221513348, 1171564642, 82152094) : EncodedTextLoader7.DecodeString(465767325, 1171564652, 82152092));
            }
            if (span.Minutes > 10)
            {
                return string.Format(EncodedTextLoader7.DecodeString(761532363, 1171564572, 82152114), new object[]
                {(int) span.TotalHours, span.Minutes, span.Seconds, includeUnit ? EncodedTextLoader7.DecodeString(1030970282, 1171564562, 82152094) : EncodedTextLoader7.DecodeString(1290169754, 1171564572, 82152092)});
            }
            if (span.Minutes > 0)
            {
                return string.Format(EncodedTextLoader7.DecodeString(873454891, 1171564594, 82152124), span.Minutes, span.Seconds,
                                     includeUnit ? EncodedTextLoader7.DecodeString(120561735, 1171564596, 82152090) : EncodedTextLoader7.DecodeString(852475561, 1171564594, 82152092));
            }
            return string.Format(EncodedTextLoader7.DecodeString(2026860411, 1171564756, 82152124), span.Seconds, span.Milliseconds,
                                 includeUnit ? EncodedTextLoader7.DecodeString(104162301, 1171564778, 82152094) : EncodedTextLoader7.DecodeString(2051739126, 1171564756, 82152092));
        }
    }
}
