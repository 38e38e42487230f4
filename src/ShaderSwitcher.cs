/*
 * At startup this swaps the assigned material's shader for the one found by the given name.
 */
using UnityEngine;

public class ShaderSwitcher : MonoBehaviour
{
    public Material targetMaterial;
    public string targetShaderName;

    void Start ()
    {
        Shader replacementShader = Shader.Find(targetShaderName);

        targetMaterial.shader = replacementShader;
    }
}
