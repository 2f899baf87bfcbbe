/*
 * Declares an empty MonoBehaviour component that adds no fields or behaviour.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class LoadSceneOnClick : MonoBehaviour
{
    
}
