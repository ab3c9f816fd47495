/*
 * Holds a public key as a hexadecimal string constant; the private constructor keeps this sealed
 * class from being created outside itself.
 */
namespace DataDynamics.SharpGraph
{
	internal sealed class StrongNameKeys
	{
		public const string PublicKey = "0024000004800000940000000602000000240000525341310004000001000100bd28919172f3fb2c5189f666b4971bfc305dc301a5769eb483d0401c48f8f34c530a8216b9c6da7cc317868452b44a23c68de7355b41cbbba2cea2863be60746b9944bc4e9af7482db5ce2bf9e244c864cf249637d0784ee9c20b53e7c82a8825b0fabc2e49d40a3a5b28430147134a0ed2e10c2283483036e1e69aa74aa0df6";
		private StrongNameKeys()
		{
		}
	}
}
