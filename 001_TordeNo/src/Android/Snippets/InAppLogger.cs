/*
 * Base logger whose methods all do nothing, so subclasses override only the logging calls they
 * need.
 */
namespace Snippets
{
    public class InAppLoggerBase
    {
        public virtual void logInfo(string msg)
        {

        }

        public virtual void logError(string msg)
        {

        }

        public virtual void log(string msg)
        {

        }

        public virtual void logLocal(string msg)
        {

        }

        public virtual void addToBdLog(string a, string b = null, string c = null)
        {

        }

    }


}
