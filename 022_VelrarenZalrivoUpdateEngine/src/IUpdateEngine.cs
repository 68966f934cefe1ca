/*
 * Defines what an update engine offers: program and virus-definition version readouts, last mirror
 * status and error, an update check, setup, ini and MSI package builds, and current progress.
 */
namespace Velraren.Zalrivo.UpdateEngine
{
    public interface IUpdateEngine
    {
        string CurrentProgramVersion { get; }
        string CurrentVpsVersion { get; }

        int MirrorStatus { get; }
        int MirrorError { get; }

        void CheckForUpdates();
        void BuildSetup();
        void BuildIniFile(string primaryServerAddress, int primaryServerPort);
        void BuildMsiPackage();
        int GetCurrentOperationProgress();
    }
}
