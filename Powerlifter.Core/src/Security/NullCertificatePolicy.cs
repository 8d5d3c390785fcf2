using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Powerlifter.Security
{
    /// <summary>
    /// Both checks accept a certificate only when no problem or policy error was reported.
    /// </summary>
    public class NullCertificatePolicy : ICertificatePolicy
    {
        #region private methods

        /// <summary>
        /// Validates the server certificate.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="certificate">
        /// The certificate.
        /// </param>
        /// <param name="chain">
        /// The chain.
        /// </param>
        /// <param name="sslPolicyErrors">
        /// The SSL policy errors.
        /// </param>
        /// <returns>
        /// Returns <c>true</c> only when there are no SSL policy errors.
        /// </returns>
        static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // Any SslPolicyErrors flag, such as a name mismatch or a chain error, makes this
            // return false.
            return sslPolicyErrors == SslPolicyErrors.None;
        }
        #endregion

        #region CheckValidationResult

        /// <summary>
        /// When overridden in a derived class, checks the specified problem.
        /// </summary>
        /// <param name="srvPoint">The SRV point.</param>
        /// <param name="certificate">The certificate.</param>
        /// <param name="request">The request.</param>
        /// <param name="certificateProblem">The certificate problem.</param>
        /// <returns>Returns <c>true</c> only when there is no certificate problem.</returns>
        public bool CheckValidationResult(ServicePoint srvPoint, X509Certificate certificate, WebRequest request, int certificateProblem)
        {
            return certificateProblem == 0;
        }
        #endregion

        #region Attach

        /// <summary>
        /// Configures ServicePointManager to use null certificate policy.
        /// </summary>
        public static bool Attach()
        {
            try
            {
                // Combining appends this handler to any callback already set. If none is set, the
                // result is this handler alone. With several handlers attached, the return value
                // of the last one invoked is the one used.
                ServicePointManager.ServerCertificateValidationCallback = (ServicePointManager.ServerCertificateValidationCallback +
                    new RemoteCertificateValidationCallback(ValidateServerCertificate));
                return true;
            }
            catch 
            {
                // Any exception is reported as false instead of being thrown.
                return false;
            }
        }
        #endregion

        #region Dettach

        /// <summary>
        /// Removes null certificate policy from ServicePointManager.
        /// </summary>
        public static bool Dettach()
        {
            try
            {
                // A new delegate for the same static method compares equal, so removal finds the
                // one Attach added. Removing it when absent leaves the callback unchanged.
                ServicePointManager.ServerCertificateValidationCallback = (ServicePointManager.ServerCertificateValidationCallback -
                    new RemoteCertificateValidationCallback(ValidateServerCertificate));
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion
    }
}
