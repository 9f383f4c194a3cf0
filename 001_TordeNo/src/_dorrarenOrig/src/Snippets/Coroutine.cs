using System.Collections.Generic;

namespace Snippets
{
    //! Runs an iterator one step at a time, so long work can be spread over frames.
    public class Coroutine<T>
    {
        IEnumerator<T> steps;

        public Coroutine(IEnumerable<T> _steps)
        {
            steps = _steps.GetEnumerator();
        }

        //! Runs the next step. False once the iterator has finished.
        public bool executeStep()
        {
            return steps.MoveNext();
        }
    }
}
