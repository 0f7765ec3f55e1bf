namespace JalvaTec.eForms.FormsSettings
{
	public partial class App : global::System.Windows.Application
	{
	}
}
