/*
 * Parameterless, void-returning callback type visible only within this assembly.
 */
namespace Oblefen.Tasks
{
	internal delegate void delegateMethod();
}
