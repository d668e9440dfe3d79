/*
 * Empty component that adds no behaviour to its GameObject.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class Ball : MonoBehaviour
{
}
