/*
 * Holds a task kind and its data, and passes itself to a supplied handler unless that handler is
 * null.
 */
namespace PelvaTor
{
    public class DefferedTask
    {
        //Deffered task run
        public DefferedTaskEnum TaskEnum;
        public object TaskData;

        public void Run(DefferedTaskEventHandler action)
        {
            if (action != null)
                action(this);
        }
    }
}
