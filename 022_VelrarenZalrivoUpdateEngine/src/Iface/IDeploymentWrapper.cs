/*
 * Declares the contract for remote deployment. Install starts setup with its admin ini on the
 * listed computers. Progress comes back through the DeploymentProgress event as computer,
 * progress, error code and time.
 */
using System;
using log4net;

namespace Velraren.Zalrivo.UpdateEngine.Iface
{
    internal delegate void DeploymentCallbackDelegate(string pszComputer, int iProgress, int errorCode, int time);

    public enum EProgress
    {
        /// <summary>
        /// Status codes start at 200, so they cannot be confused with percentages from 0 to 100
        /// passed in the same progress argument.
        /// </summary>
        eBegin = 200,
        eWaiting = 201,
        eConnecting = 202,
        eCopying = 203,
        eCreatingService = 204,
        eStartingService = 205,
        eVerifyingSetup = 206,
        eStartingSetup = 207,
        eRemoving = 208,
        eServiceStarted = 209,
        eFinished = 210,
        eError = 211,
        eServiceError = 212,
        eSetupError = 213,
        eUnknown = 214
    };

    internal interface IDeploymentWrapper
    {
        event DeploymentCallbackDelegate DeploymentProgress;
        void Install(
            int concurentJobs,
            int delay,
            int rebootIn,
            string setup,
            string adminIni,
            string pszDomains,
            string pszComputers,
            IntPtr pContext,
            string programFolder,
            string dataFolder,
            int edition
            );
    }
}
