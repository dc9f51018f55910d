/*
 * Holds a texture and a message as public serialized fields.
 */
using UnityEngine;

public class SNSButton : MonoBehaviour {
    public Texture2D texture;
    public string message;
}
