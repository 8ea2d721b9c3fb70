namespace SyroRex.WinForm.Forms
{
    /// <summary>
    /// 任务状态：LoadingTaskForm/ProgressTaskForm 把同一个实例交给任务和各个回调。
    /// 取消按钮把它标为 Cancel，任务循环里用 IsCancel() 查询后自行结束。
    /// </summary>
    public class TaskStateModel
    {
        public enum StateType
        {
            /// <summary>
            /// 正常（未取消）
            /// </summary>
            Normal,

            /// <summary>
            /// 已取消
            /// </summary>
            Cancel
        }

        /// <summary>
        /// Written by the cancel button on the UI thread and read by the worker, hence volatile.
        /// </summary>
        private volatile StateType _state = StateType.Normal;

        public StateType State
        {
            get { return _state; }
            set { _state = value; }
        }

        public bool IsCancel()
        {
            return _state == StateType.Cancel;
        }
    }
}
