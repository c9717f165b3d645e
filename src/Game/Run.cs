/*
 * Declares a callback type that takes one argument and returns nothing.
 */
namespace SydaTia.Game
{
	public delegate void Run<T>(T arg);
}
