/*
 * Closes GenericTest over int, so TestLog takes an int argument.
 */
using UnityEngine;

public class GenericPolyTest : GenericTest<int>
{

}
