// Stand-in for Unity's engine (UnityEngine): renderers, materials, shaders, textures, line and trail renderers,
// particle systems and legacy particle emitters. Nothing is drawn; the state is kept for the game and the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
		Shader(string shaderName) { name = shaderName; }
		// The same name always gives the same shader, so materials can be compared by shader.
		public static Shader Find(string shaderName)
		{
			if (!found.TryGetValue(shaderName, out Shader s)) found[shaderName] = s = new Shader(shaderName);
			return s;
		}
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	// Properties are kept by name; a material has a property once it has been set.
	public class Material : Object
	{
		public Shader shader;
		public readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		internal Renderer instanceOf;
		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : "Material"; }
		public Material(Material source) { shader = source.shader; name = source.name; properties = new Dictionary<string, object>(source.properties); }
		public bool HasProperty(string p) => properties.ContainsKey(p);
		public void SetFloat(string p, float f) { properties[p] = f; }
		public void SetVector(string p, Vector4 v) { properties[p] = v; }
		public void SetTexture(string p, Texture t) { properties[p] = t; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] _materials = new Material[0];
		public Material sharedMaterial
		{
			get { return _materials.Length > 0 ? _materials[0] : null; }
			set { _materials = _materials.Length == 0 ? new Material[1] : (Material[])_materials.Clone(); _materials[0] = value; }
		}
		public Material[] sharedMaterials { get { return (Material[])_materials.Clone(); } set { _materials = value != null ? (Material[])value.Clone() : new Material[0]; } }
		// The first read makes this renderer's own copies of its materials, as Unity does.
		public Material material { get { Instance(); return sharedMaterial; } set { sharedMaterial = value; } }
		public Material[] materials { get { Instance(); return sharedMaterials; } set { sharedMaterials = value; } }
		void Instance()
		{
			var own = (Material[])_materials.Clone();
			for (int i = 0; i < own.Length; i++)
				if (own[i] != null && (object)own[i].instanceOf != this) own[i] = new Material(own[i]) { name = own[i].name + " (Instance)", instanceOf = this };
			_materials = own;
		}
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public readonly List<Vector3> positions = new List<Vector3>();
		public void SetVertexCount(int count)
		{
			if (positions.Count > count) positions.RemoveRange(count, positions.Count - count);
			while (positions.Count < count) positions.Add(Vector3.zero);
		}
		public void SetPosition(int index, Vector3 p) { positions[index] = p; }
	}

	public class TrailRenderer : Renderer { }

	// Particles are counted, not simulated: each lives startLifetime seconds, made by Emit or by emissionRate while playing.
	public class ParticleSystem : Component
	{
		public float duration = 5, emissionRate = 10, startLifetime = 5, time;
		public bool loop = true, playOnAwake = true;
		bool _playing, _woke;
		float _toEmit;
		readonly List<float> _ages = new List<float>();
		public int particleCount => _ages.Count;
		public void Play() { if (!_playing) time = 0; _playing = true; }
		public void Stop() { _playing = false; }
		public void Clear() { _ages.Clear(); }
		public void Emit(int count) { for (int i = 0; i < count; i++) _ages.Add(0); }
		internal override void EngineFrame()
		{
			if (!_woke) { _woke = true; if (playOnAwake && !_playing) Play(); }
			float dt = Time.deltaTime;
			for (int i = _ages.Count - 1; i >= 0; i--) if ((_ages[i] += dt) >= startLifetime) _ages.RemoveAt(i);
			if (!_playing) return;
			time += dt;
			_toEmit += emissionRate * dt;
			int n = (int)_toEmit; _toEmit -= n; Emit(n);
			if (time >= duration) { if (loop) time -= duration; else { _playing = false; time = duration; } }
		}
	}

	// Unity's legacy particle emitter: bursts (Emit) and, while `emit` is on, a steady stream.
	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float minEnergy = 3, maxEnergy = 3, minEmission = 50, maxEmission = 50;
		float _toEmit;
		readonly List<float> _left = new List<float>();
		public void Emit() => Emit((int)System.Math.Round(Random.Range(minEmission, maxEmission)));
		public void Emit(int count) { for (int i = 0; i < count; i++) _left.Add(Random.Range(minEnergy, maxEnergy)); }
		internal override void EngineFrame()
		{
			float dt = Time.deltaTime;
			for (int i = _left.Count - 1; i >= 0; i--) if ((_left[i] -= dt) <= 0) _left.RemoveAt(i);
			if (!emit) return;
			_toEmit += Random.Range(minEmission, maxEmission) * dt;
			int n = (int)_toEmit; _toEmit -= n; Emit(n);
		}
	}
}
