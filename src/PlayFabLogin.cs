/*
 * Declares an empty Unity component with no fields or methods.
 */
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

public class PlayFabLogin : MonoBehaviour
{

}
