/*
 * Holds one shared static dictionary mapping string keys to integer values.
 */
using System.Collections.Generic;

internal class StaticParameters {
	internal static Dictionary<string, int> Values;
}
