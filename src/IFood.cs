/*
 * Contract for edible objects, whose Eat method returns a float value.
 */
using UnityEngine;

public interface IFood{

    float Eat();
}
