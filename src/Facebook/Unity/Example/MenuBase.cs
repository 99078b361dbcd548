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

        protected string LastResponse { get; set; } = string.Empty;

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
                this.LastResponse = "Null Response\n";
                LogView.AddLog(this.LastResponse);
                return;
            }

            if (!string.IsNullOrEmpty(result.Error))
            {
                this.Status = "Error - Check log for details";
                this.LastResponse = "Error Response:\n" + result.Error;
            }
            else if (result.Cancelled)
            {
                this.Status = "Cancelled - Check log for details";
                this.LastResponse = "Cancelled Response:\n" + result.RawResult;
            }
            else if (!string.IsNullOrEmpty(result.RawResult))
            {
                this.Status = "Success - Check log for details";
                this.LastResponse = "Success Response:\n" + result.RawResult;
            }
            else
            {
                this.LastResponse = "Empty Response\n";
            }

            LogView.AddLog(result.ToString());
        }
    }
}
