using System;

namespace Talrotro.OfficeTools.TSAPIWizard.Rehydrator
{
    /// <summary>
    /// Re-Hydration exception.
    /// </summary>
    public class RehydrationException : Exception
    {
        /// <summary>
        /// Default message.
        /// </summary>
        public const string DEFAULT_MESSAGE = ("Can't rehydrate");

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">message.</param>
        public RehydrationException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">message.</param>
        /// <param name="innerException">exception.</param>
        public RehydrationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
