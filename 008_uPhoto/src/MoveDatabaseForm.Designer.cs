partial class MoveDatabaseForm
{
	private readonly System.Reactive.Subjects.Subject<int> progressSubject = new System.Reactive.Subjects.Subject<int>();

	/**
	 <summary>MoveDatabaseForm class constructor.</summary>
	*/
	public MoveDatabaseForm()
	{
		Instance = this;
		InitializeComponent();
	}

	/**
	 <summary>Overrides the FormTR.Translate() method.</summary>
	*/
	public override void Translate()
	{
		Text = uPhoto.BasicConstant.ProductName;
		messageLabel.Text = uPhoto.TR.frmLibraryManage.Moving_database_to_location;
	}
}
