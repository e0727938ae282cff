namespace Ocarina.Codage
{
	/// <summary>
	/// Payload carried in a token's Tag: the operation number of an operation token, or the value
	/// of a literal token.
	/// </summary>
	public class CodeurCodage
	{
		public int numero;
		public string valeur;
	}
}
