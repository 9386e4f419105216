/*
 * Caches one Material per shader name, creating it on first request through Shader.Find and
 * returning the same instance after that. Dispose destroys every cached material and empties the
 * cache, so later Get calls build new ones.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.PostProcessing
{
    public sealed class MaterialFactory : IDisposable
    {
        Dictionary<string, Material> m_Materials;

        public MaterialFactory()
        {
            m_Materials = new Dictionary<string, Material>();
        }

        public Material Get(string shaderName)
        {
            Material material;

            if (!m_Materials.TryGetValue(shaderName, out material))
            {
                var shader = Shader.Find(shaderName);

                // An unknown shader name throws instead of caching a null.
                if (shader == null)
                    throw new ArgumentException(string.Format("Shader not found ({0})", shaderName));

                // The name keeps only the part after the last slash, so "Hidden/Post FX/Bloom"
                // becomes "PostFX - Bloom". DontSave keeps the material out of saved scenes.
                material = new Material(shader)
                {
                    name = string.Format("PostFX - {0}", shaderName.Substring(shaderName.LastIndexOf("/") + 1)),
                    hideFlags = HideFlags.DontSave
                };

                m_Materials.Add(shaderName, material);
            }

            return material;
        }

        public void Dispose()
        {
            var enumerator = m_Materials.GetEnumerator();

            try
            {
                while (enumerator.MoveNext())
                {
                    var material = enumerator.Current.Value;
                    GraphicsUtils.Destroy(material);
                }
            }
            finally
            {
                enumerator.Dispose();
            }

            m_Materials.Clear();
        }
    }
}
