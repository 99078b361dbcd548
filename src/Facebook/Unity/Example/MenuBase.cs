namespace Facebook.Unity.Example
{
    using UnityEngine;

    /// <summary>
    /// Base of the example menus: each draws its buttons in GetGui from the engine's OnGUI, under
    /// a status line, and hands the SDK's answers to HandleResult.
    /// </summary>
    internal abstract class MenuBase : MonoBehaviour
    {
        protected string Status { get; set; } = "Ready";

        protected abstract void GetGui();

        protected void OnGUI()
        {
            GUILayout.Label(this.Status);
            this.GetGui();
        }

        protected bool Button(string label)
        {
            return GUILayout.Button(label);
        }

        /// <summary>
        /// Sets the status from the kind of answer and logs the answer.
        /// </summary>
        protected void HandleResult(IResult result)
        {
            if (result == null)
            {
                LogView.AddLog("Null Response\n");
                return;
            }

            if (!string.IsNullOrEmpty(result.Error))
            {
                this.Status = "Error - Check log for details";
            }
            else if (result.Cancelled)
            {
                this.Status = "Cancelled - Check log for details";
            }
            else if (!string.IsNullOrEmpty(result.RawResult))
            {
                this.Status = "Success - Check log for details";
            }

            LogView.AddLog(result.ToString());
        }
    }
}
