/*
 * Abstract base for account connectors. Subclasses supply the kind, title, removal prompt,
 * verifier-code flag, status, and the start, complete and remove steps. The base declares the
 * Changed and Activate events.
 */
using System;
using Calretec.WinUI.SettingsUI;
using Task = System.Threading.Tasks.Task;

internal abstract class AccountConnectorBase : IAccountConnector
{
    public abstract AccountKind Kind { get; }

    public abstract string Title { get; }

    public abstract string RemoveConfirmation { get; }

    public abstract bool UsesVerifierCode { get; }

    public event EventHandler<AccountChangedEventArgs>? Changed;

    public event EventHandler? Activate;

    public abstract AccountStatus GetStatus();

    public abstract Task StartAuthenticationAsync();

    public abstract System.Threading.Tasks.Task<string> CompleteAsync(string verifierCode);

    /// <summary>
    /// The default does nothing, so a subclass overrides this only if it has work to abort.
    /// </summary>
    public virtual void Cancel()
    {
    }

    public abstract void Remove();
}
