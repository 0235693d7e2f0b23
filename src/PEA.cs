/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
namespace NorreRen
{
    class PEA
    {
        public PEA()
        {
        }
    }
}
