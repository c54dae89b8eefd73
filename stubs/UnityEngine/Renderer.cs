// Stand-in for UnityEngine.Renderer (Unity 4), state only: enabled and the materials. As in Unity, reading material or
// materials first gives this renderer its own copies, while sharedMaterial(s) are the shared ones.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] shared = new Material[1];
		[System.NonSerialized] bool ownCopies;
		public bool enabled { get; set; } = true;

		public Material sharedMaterial
		{
			get { return shared.Length > 0 ? shared[0] : null; }
			set { SetFirst(value); }
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])shared.Clone(); }
			set { shared = (Material[])value.Clone(); }
		}

		public Material material
		{
			get
			{
				MakeOwnCopies();
				return shared.Length > 0 ? shared[0] : null;
			}
			set
			{
				SetFirst(value);
				ownCopies = true;
			}
		}

		public Material[] materials
		{
			get
			{
				MakeOwnCopies();
				return (Material[])shared.Clone();
			}
			set
			{
				shared = (Material[])value.Clone();
				ownCopies = true;
			}
		}

		void SetFirst(Material m)
		{
			if (shared.Length == 0)
				shared = new Material[1];
			shared[0] = m;
		}

		void MakeOwnCopies()
		{
			if (ownCopies)
				return;
			ownCopies = true;
			for (int i = 0; i < shared.Length; i++)
				if (shared[i] != null)
					shared[i] = new Material(shared[i]);
		}
	}
}
