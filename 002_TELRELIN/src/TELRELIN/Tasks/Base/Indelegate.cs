/*
 * Public parameterless callback type with no return value.
 */
namespace TELRELIN.Tasks.Base
{
    public delegate void Indelegate();

}
