using UnityEngine;

namespace MoreMountains.Tools
{
    /// <summary>
    ///  when used on a field, adds an informative message (warning, info, and more) above it or below it
    /// you can also add multiple InformationAttributes on top of each other if you want
    /// </summary>
	public class InformationAttribute : PropertyAttribute
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="MoreMountains.Tools.InformationAttribute"/> class.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="type">Type.</param>
        /// <param name="messageAfterProperty">If set to <c>true</c> message after property.</param>
		public InformationAttribute(string message, InformationType type, bool messageAfterProperty){}

        /// <summary>
        /// What type of InformationAttribute to display
        /// </summary>
		public enum InformationType
        {
            /// Error
            Error,
            /// Info
            Info,
            /// None
            None,
            /// Warning
            Warning
        }
	}
}
