/*
 * Implements IUpdateEngine as a thin pass-through to one MirrorWrapper built from the given
 * configuration. Each property or method calls exactly one wrapper member and adds no logic of its
 * own. The status, error and progress readouts therefore show whatever the wrapper last recorded.
 * Exceptions from wrapper calls reach the caller unchanged.
 */
using Velraren.Zalrivo.UpdateEngine.Iface;

namespace Velraren.Zalrivo.UpdateEngine
{
    public class UpdateEngineCore : IUpdateEngine
    {
        private readonly MirrorWrapper _mirror;

        public UpdateEngineCore(MirrorConfiguration configuration)
        {
            _mirror = new MirrorWrapper(configuration);
        }

        public string CurrentProgramVersion
        {
            get { return _mirror.ProgramVersion; }
        }

        public string CurrentVpsVersion
        {
            get { return _mirror.VpsVersion; }
        }

        public int MirrorStatus
        {
            get { return _mirror.LastOperationStatus; }
        }

        public int MirrorError
        {
            get { return _mirror.LastOperationError; }
        }

        public void CheckForUpdates()
        {
            _mirror.DownloadMirrorFiles();
        }

        public void BuildSetup() 
        {
            _mirror.BuildSetupPackages();
        }

        /// <summary>
        /// The parameter names differ from the interface's primaryServerAddress and
        /// primaryServerPort; the values pass through as given.
        /// </summary>
        public void BuildIniFile(string serverAddress, int serverPort)
        {
            _mirror.BuildSetupIniFile(serverAddress, serverPort);
        }

        public void BuildMsiPackage() 
        {
            _mirror.BuildMsiSetupPackages();
        }

        public int GetCurrentOperationProgress()
        {
            return _mirror.CurrentOperationProgress;
        }
    }
}
