/*
 * An abstract base for a logged quantity: it stores a name, and subclasses supply the name, units
 * and value as text.
 */
using System.Windows.Forms;
using System.Resources;

namespace PelbeDex
{
public abstract class LogParameter
// -----------------------------------------------------------------

{
	/// <summary>
	/// The name given to the constructor, kept for subclasses.
	/// </summary>
	protected string _name;

	// -----------------------------------------------------------------

	public abstract string GetNameString();
	public abstract string GetUnitsString();
	public abstract string GetValueString();
	// -----------------------------------------------------------------

	public LogParameter(string name)
	{
	_name = name;
	}
	

}
}
