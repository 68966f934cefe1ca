namespace Velraren.Zalrivo.Service.Iface {
    /// <summary>
    /// Outcome of an engine's login: the number travels as the reason of
    /// IContextZalrivoEngine.LoginResponse, and the name is stored as the reason of the computer
    /// audit trail, so neither may change for an existing member.
    /// </summary>
    public enum EngineLoginError {
        Success = 0,
        Unknown = 1,
        LicenceIsNotActive = 2,
        ProtocolError = 3,
        ComputerDoesntExists = 4,
        UnmanaggedGroup = 5,
        DatabaseCredentialsRefused = 6,
    }
}
