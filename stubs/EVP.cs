// Stand-in for the vehicle-physics asset (EVP): no driving here, only the parts the scripts reach.
using UnityEngine;

namespace EVP
{
	public class VehicleController : MonoBehaviour { }

	public class VehicleCameraController : MonoBehaviour
	{
		public SmoothFollowSettings smoothFollowSettings = new SmoothFollowSettings();

		public class SmoothFollowSettings
		{
			public bool followVelocity = true;
			public float rotationDamping;
		}
	}
}
