/*
 * Pairs a ChangeUOMSet command with its SupportsChangeUOMSet availability query.
 */
namespace Valnoria.BusinessObjects
{
	public interface ILRRUISpecificContainer
	{
		void ChangeUOMSet();
		bool SupportsChangeUOMSet();
	}
}
