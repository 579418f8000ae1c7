namespace ZaltaLin
{
	/// <summary>
	/// The window of the distribution service, named by the texts of 006 (ResourceLib anchor).
	/// </summary>
	public class FrmDispacke : System.Windows.Forms.Form
	{
	}
}
