/*
 * Declares an empty RandomHelper class with no members or behaviour.
 */
using UnityEngine;

public class RandomHelper
{
    

}
