/*
 * Passes import progress to subscribers through events and holds the current ImportStatus. Callers
 * drive it in order: SearchFiles, then StartImportFiles, then ImportFile or CreateCover for each
 * item, then FinishImportFiles. Cancel and Stop can come at any point. Every event is raised
 * synchronously on the calling thread and is skipped when it has no subscribers.
 */
using System;

namespace uCoreServices
{
	public delegate void ImportedOneFileHandler( object sender, ImportEventArgs e );
	public delegate void ImportProgressStartedHandler( object sender, ImportEventArgs e );
	public delegate void ImportProgressFinishedHandler( object sender, EventArgs e );

	public class ImportProgress
	{
		/// <summary>
		/// Starts as Progressing, because that is the enum's zero value. Only Cancel, Stop and
		/// StartImportFiles(int) change it.
		/// </summary>
		ImportStatus moImportStatus;
		public ImportStatus ImportStatus
		{
			get { return moImportStatus; }
		}

		public event ImportedOneFileHandler OnImportedOneFile;
		public event ImportProgressStartedHandler ImportProgressStarted;
		public event ImportProgressFinishedHandler ImportProgressFinished;
		public event ImportedOneFileHandler OnCreatedOneCover;

		/// <summary>
		/// Send notification about importing just one file
		/// </summary>
		protected virtual void ImportOneFile( ImportEventArgs e )
		{
			if ( OnImportedOneFile != null )
				OnImportedOneFile( this, e );
		}

		protected virtual void OnImportProgressStarted( ImportEventArgs e )
		{
			if ( ImportProgressStarted != null )
				ImportProgressStarted( this, e );
		}

		protected virtual void OnImportProgressFinished( EventArgs e )
		{
			if ( ImportProgressFinished != null )
				ImportProgressFinished( this, e );
		}

		public event EventHandler OnSearchingFiles;
		public event EventHandler OnStartImportingFiles;
		public event EventHandler OnImportCancelled;

		public void Cancel()
		{
			// The status is set before OnImportCancelled is raised, so its handlers already see
			// Canceled.
			moImportStatus = ImportStatus.Canceled;

			if ( OnImportCancelled != null )
				OnImportCancelled( this, new EventArgs() );
		}
		
		/// <summary>
		/// ImportProgressStarted is raised before the status becomes Progressing. Its handlers
		/// therefore still see the status from before, for example Canceled left over from an
		/// earlier run.
		/// </summary>
		public void StartImportFiles( int filesCount )	
		{
			// The args carry filesCount as MaxSize, 0 as the current item and no object. For
			// example, StartImportFiles(40) raises MaxSize 40 and CurrentItemNum 0.
			this.OnImportProgressStarted( new ImportEventArgs( filesCount, 0, null ) );
			moImportStatus = ImportStatus.Progressing;
		}
		public void FinishImportFiles()
		{
			this.OnImportProgressFinished( new EventArgs() );
		}

		public void ImportOneEvent( object o )
		{
		}

		public void ImportFile( int maxSize, int currentItenNum, object lastImportedObject )
		{
			ImportEventArgs newArgs = new ImportEventArgs( maxSize, currentItenNum, lastImportedObject );
			this.ImportOneFile( newArgs );
		}

		public void CreateCover( int maxSize, int currentItenNum, object lastImportedObject )
		{
			ImportEventArgs newArgs = new ImportEventArgs( maxSize, currentItenNum, lastImportedObject );
			if ( OnCreatedOneCover != null )
				OnCreatedOneCover( this, newArgs );
		}

        public void SearchFiles()
        {
            if (this.OnSearchingFiles != null)
                OnSearchingFiles(this, new EventArgs());
        }
        /// <summary>
        /// This overload raises only OnStartImportingFiles and leaves the status unchanged. The int
        /// overload is the one that raises ImportProgressStarted.
        /// </summary>
        public void StartImportFiles()
        {
            if (this.OnStartImportingFiles != null)
                OnStartImportingFiles(this, new EventArgs());
        }

		public void Stop()
		{
			// Changes the status only. Unlike Cancel, it raises no event.
			moImportStatus = ImportStatus.Stoped;
		}
	}
}
