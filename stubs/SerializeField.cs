// Stand-in for Unity's SerializeField.
namespace UnityEngine;

public class SerializeField : System.Attribute
{
}
