/*
 * Process-wide logger reached through Logger.Instance. Initialize sets the ILogTarget and marks
 * all three priorities as not filtered. SetFilter and UnsetFilter then mute or unmute one
 * priority. Notice, Warning and Error each skip a muted priority, fill numbered placeholders, put
 * the local time in front and pass the line to the target. Initialize must come first: until then
 * the priority map is empty, and the lookup in IsFiltered throws KeyNotFoundException.
 */
using System.Collections.Generic;

namespace TELRELIN.Debug.Loggers
{
    public sealed class Logger
    {
        public enum Priority
        {
            Notice,
            Warning,
            Error
        }

        private ILogTarget LogTarget;

        /// <summary>
        /// True means the priority is muted; Initialize seeds each priority as false.
        /// </summary>
        private Dictionary<Priority, bool> priorities = new Dictionary<Priority, bool>();

        private Logger()
        {
        }

        static readonly Logger instance = new Logger();

        public static Logger Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Calling this again clears any filters set earlier and replaces the target.
        /// </summary>
        public void Initialize(ILogTarget logTarget)
        {
            priorities.Clear();
            priorities.Add(Priority.Notice, false);
            priorities.Add(Priority.Warning, false);
            priorities.Add(Priority.Error, false);
            this.LogTarget = logTarget;
        }

        public void SetFilter(Priority prio)
        {
            priorities[prio] = true;
        }      

        public void UnsetFilter(Priority prio)
        {
            priorities[prio] = false;
        }      

        public void ClearFilter()
        {
            // The keys are copied out first, so no value is written while the dictionary itself is
            // being enumerated.
            List<Priority> backprio = new List<Priority>();
            foreach (KeyValuePair<Priority, bool> prio in priorities)
            {
                backprio.Add(prio.Key);
            }
            for (int ii = 0; ii < backprio.Count; ii++)
            {
                priorities[backprio[ii]] = false;
            }
        }

        private bool IsFiltered(Priority prio)
        {
            return priorities[prio];
        }

        private string AddDateTime(string msg)
        {
            // DateTime.Now.ToString() follows the current culture's date and time format; one
            // space then separates the stamp from the message.
            string result = System.DateTime.Now.ToString();
            result += " " + msg;
            return result;
        }

        public void Notice(string format, params object[] args)
        {
            if (IsFiltered(Priority.Notice) == true)
            {
                return;
            }
            format = CreateFormat(format, args);
            format = AddDateTime(format);
            LogTarget.Notice(format);
        }

        public void Warning(string format, params object[] args)
        {
            if (IsFiltered(Priority.Warning) == true)
            {
                return;
            }
            format = CreateFormat(format, args);
            format = AddDateTime(format);
            LogTarget.Warning(format);

        }

        public void Error(string format, params object[] args)
        {
            if (IsFiltered(Priority.Error) == true)
            {
                return;
            }
            format = CreateFormat(format, args);
            format = AddDateTime(format);
            LogTarget.Error(format);
        }

        /// <summary>
        /// Replaces each literal "{i}" with args[i].ToString(), for i from 0 upward; for example
        /// "{0} hp / {1}" with (5, 9) gives "5 hp / 9". Any other braces are left as they are, and
        /// a null argument throws at ToString.
        /// </summary>
        private string CreateFormat(string format, params object[] args)
        {
            for (int ii = 0; ii < args.Length; ii++)
            {
                format = format.Replace("{" + ii + "}", args[ii].ToString());
            }
            return format;
        }
    }
}
