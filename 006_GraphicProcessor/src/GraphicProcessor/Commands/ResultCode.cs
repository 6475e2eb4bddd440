namespace GraphicProcessor.Commands
{
    /// <summary>
    /// Outcome of a command; Succesfull is the zero value.
    /// </summary>
    public enum ResultCode
    {
        Succesfull,
        FailedToRead,
        FailedToEncode,
        FileNotFound,
        FileFormatIsNotSupported,
        FailedToWriteInStream,
        /// <summary>The other name the program's files give Succesfull.</summary>
        Success = Succesfull,
    }

    /// <summary>
    /// Called once a command has finished, with the command itself (a CommandBase or a
    /// ShellCommandBase).
    /// </summary>
    public delegate void AsyncCommandCallback(object cmd);
}
