/*
 * Extends mesh with a center method that returns the midpoint between its N and X extents on each
 * axis, as an OpenTK Vector3.
 */
using OpenTK;
using CFD0_Project;
using CFD0_Project.nsMesh;

namespace CFD0_Editor
{
	public static class meshExtended
	{
		public static Vector3 center(this mesh thisMesh)
		{
			// Each axis computes in double before casting to float: Nextx 2 and Xextx 6 give (6 -
			// 2) / 2.0 + 2 = 4.
			return new Vector3((float)((thisMesh.Xextx - thisMesh.Nextx) / 2.0 + thisMesh.Nextx),
			                               (float)((thisMesh.Xexty - thisMesh.Nexty) / 2.0 + thisMesh.Nexty),
			                               (float)((thisMesh.Xextz - thisMesh.Nextz) / 2.0 + thisMesh.Nextz));
		}
	}
}
