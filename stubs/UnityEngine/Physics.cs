// Stand-in for UnityEngine.Physics: a ray against the active objects' boxes.
namespace UnityEngine
{
	public static class Physics
	{
		// The nearest box that the ray enters within maxDistance, on a layer of the mask.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask = -1)
		{
			hit = new RaycastHit();
			float best = float.MaxValue;
			foreach (Component c in Engine.ActiveComponents())
			{
				var box = c as Collider;
				float t;
				if (box == null || (layerMask & (1 << box.gameObject.layer)) == 0 || !Enters(ray, box, out t) || t > maxDistance || t >= best) continue;
				best = t;
				hit = new RaycastHit { collider = box, distance = t, point = ray.origin + ray.direction * t };
			}
			return hit.collider != null;
		}

		static bool Enters(Ray ray, Collider box, out float t)
		{
			float near = float.MinValue, far = float.MaxValue;
			// Boxes are tested aligned with the world's axes, so an object's facing never turns
			// its box, unlike Unity.
			Vector3 min = box.transform.position - box.size / 2, max = box.transform.position + box.size / 2;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (System.Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) { t = 0; return false; }
					continue;
				}
				float a = (lo[i] - o[i]) / d[i], b = (hi[i] - o[i]) / d[i];
				near = System.Math.Max(near, System.Math.Min(a, b));
				far = System.Math.Min(far, System.Math.Max(a, b));
			}
			t = near;
			return near <= far && near >= 0;
		}
	}
}
