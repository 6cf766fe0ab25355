/*
 * Holds only a static Instance field, which this class never assigns.
 */
using UnityEngine;
public class ControllersManager : MonoBehaviour
{	
	public static ControllersManager Instance;
}
