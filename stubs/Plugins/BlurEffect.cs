// Stand-in for the Standard Assets blur image effect: a camera script that is only switched on and off;
// nothing is rendered.
using UnityEngine;

public class BlurEffect : MonoBehaviour
{
}
