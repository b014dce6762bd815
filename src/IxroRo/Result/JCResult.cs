/*
 * JCResult carries the outcome of an engine call: a success flag plus, depending on the
 * constructor, a cookie, an error code, a long value or a string. Each constructor zeroes cookie,
 * error and longValue unless it takes them as arguments. stringValue stays null unless it is
 * passed in.
 */
namespace WELSAVEL.IxroRo.Result
{
    class JCResult
    {
        internal bool succ;
        internal long longValue;
        internal string stringValue;
        internal int error;
        internal int cookie;

        internal JCResult(bool succ)
        {
            this.succ = succ;
            this.cookie = 0;
            this.error = 0;
            this.longValue = 0;
        }

        /// <summary>
        /// Overload choice matters here. new JCResult(true, 5) binds to this constructor because 5
        /// is an int, so it sets cookie, not longValue. Pass 5L to reach the long overload.
        /// </summary>
        internal JCResult(bool succ, int cookie)
        {
            this.succ = succ;
            this.cookie = cookie;
            this.error = 0;
            this.longValue = 0;
        }

        internal JCResult(bool succ, long longValue)
        {
            this.succ = succ;
            this.cookie = 0;
            this.error = 0;
            this.longValue = longValue;
        }

        internal JCResult(bool succ, string stringValue)
        {
            this.succ = succ;
            this.cookie = 0;
            this.error = 0;
            this.longValue = 0;
            this.stringValue = stringValue;
        }

        internal JCResult(bool succ, long longValue, string stringValue)
        {
            this.succ = succ;
            this.cookie = 0;
            this.error = 0;
            this.longValue = longValue;
            this.stringValue = stringValue;
        }

        internal JCResult(bool succ, int cookie, int error)
        {
            this.succ = succ;
            this.cookie = cookie;
            this.error = error;
            this.longValue = 0;
        }
    }
}
