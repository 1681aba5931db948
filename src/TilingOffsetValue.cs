/*
 * Points every child mesh at one cell of an 8x8 texture atlas, chosen by object type and number,
 * and switches their shader between an outlined and a plain toon shader. Awake collects the
 * skinned and regular mesh renderers. AtlasPositionSetting then looks up the cell offset, applies
 * it with a one-eighth texture scale and sets the outline from outValue and outLC.
 */
using UnityEngine;


public class TilingOffsetValue : MonoBehaviour
{
    public int listTapOnCnt = 0;
    public ObjectType oType;
    public int objectNum = 0;
    public float outValue = 0;
    public OutLineColor outLC;
    /// <summary>
    /// Filled in Awake from the children, so any values assigned in the inspector are replaced.
    /// </summary>
    public Renderer[] skind_render;
    public Renderer[] mesh_render;

    void Awake()
    {
        // GetComponentsInChildren includes this object and skips inactive children, so renderers
        // under inactive objects get no atlas setting.
        skind_render = GetComponentsInChildren<SkinnedMeshRenderer>();
        mesh_render = GetComponentsInChildren<MeshRenderer>();
        // The cell is applied once in Awake; changing oType, objectNum, outValue or outLC later
        // has no effect unless AtlasPositionSetting runs again.
        AtlasPositionSetting();
    }

    void AtlasPositionSetting()
    {
        // The offsets stay (0, 0), the bottom-left cell, when oType or objectNum matches no case.
        float x = 0;
        float y = 0;

        // Each cell spans 0.125 in UV, so a column or row number n becomes an offset of n * 0.125.
        // Pet 0, for example, maps to column 5, row 7, which is offset (0.625, 0.875).
        if (oType == ObjectType.PetList || oType == ObjectType.IngamePet)
        {
            switch (objectNum)
            {
                case 0:
                    x = 5 * 0.125f;
                    y = 7 * 0.125f;
                    break;
                case 1:
                    x = 3 * 0.125f;
                    y = 7 * 0.125f;
                    break;
                case 2:
                    x = 6 * 0.125f;
                    y = 7 * 0.125f;
                    break;
                case 3:
                    x = 3 * 0.125f;
                    y = 5 * 0.125f;
                    break;
                case 4:
                    x = 7 * 0.125f;
                    y = 7 * 0.125f;
                    break;
                case 5:
                    x = 4 * 0.125f;
                    y = 7 * 0.125f;
                    break;
                case 6:
                    x = 4 * 0.125f;
                    y = 6 * 0.125f;
                    break;
                case 7:
                    x = 3 * 0.125f;
                    y = 6 * 0.125f;
                    break;
            }
        }

        // Character numbers 0 to 11 are mapped; character 1, for example, lands at (0.125, 0.625).
        if (oType == ObjectType.ChrtList || oType == ObjectType.InGameChr)
        {
            switch (objectNum)
            {
                case 0:
                    x = 5 * 0.125f;
                    y = 1 * 0.125f;
                    break;
                case 1:
                    x = 1 * 0.125f;
                    y = 5 * 0.125f;
                    break;
                case 2:
                    x = 2 * 0.125f;
                    y = 5 * 0.125f;
                    break;
                case 3:
                    // Character cells 3 and 4 sit on row 0, giving offsets (0.75, 0) and (0.625,
                    // 0).
                    x = 6 * 0.125f;
                    y = 0;
                    break;
                case 4:
                    x = 5 * 0.125f;
                    y = 0;
                    break;
                case 5:
                    x = 7 * 0.125f;
                    y = 3 * 0.125f;
                    break;
                case 6:
                    x = 4 * 0.125f;
                    y = 1 * 0.125f;
                    break;
                case 7:
                    x = 6 * 0.125f;
                    y = 3 * 0.125f;
                    break;
                case 8:
                    x = 6 * 0.125f;
                    y = 1 * 0.125f;
                    break;
                case 9:
                    x = 0;
                    y = 1 * 0.125f;
                    break;
                case 10:
                    x = 0;
                    y = 2 * 0.125f;
                    break;
                case 11:
                    x = 0;
                    y = 3 * 0.125f;
                    break;
            }
        }

        if (oType == ObjectType.TchList || oType == ObjectType.InGameTch)
        {
            switch (objectNum)
            {
                // This group also maps -1, and its case 2 uses the (0, 0) cell explicitly.
                case -1:
                    x = 4 * 0.125f;
                    y = 5 * 0.125f;
                    break;
                case 0:
                    x = 5 * 0.125f;
                    y = 2 * 0.125f;
                    break;
                case 1:
                    x = 6 * 0.125f;
                    y = 4 * 0.125f;
                    break;
                case 2:
                    x = 0;
                    y = 0;
                    break;
                case 3:
                    x = 2 * 0.125f;
                    y = 7 * 0.125f;
                    break;
            }
        }

        if (oType == ObjectType.InGameCost || oType == ObjectType.CostList)
        {
            // Numbering here starts at 1, so objectNum 0 falls through to (0, 0), the same cell as
            // 1. Several pairs share a cell: 10 and 11 give (0.25, 0.125), 12 and 13 give (0.375,
            // 0.125), and 14 and 15 give (0.5, 0.125).
            switch (objectNum)
            {
                case 1:
                    x = 0 * 0.125f;
                    y = 0 * 0.125f;
                    break;
                case 2:
                    x = 1 * 0.125f;
                    y = 0 * 0.125f;
                    break;
                case 3:
                    x = 2 * 0.125f;
                    y = 0 * 0.125f;
                    break;
                case 4:
                    x = 3 * 0.125f;
                    y = 0 * 0.125f;
                    break;
                case 5:
                    x = 4 * 0.125f;
                    y = 0 * 0.125f;
                    break;
                case 6:
                    x = 5 * 0.125f;
                    y = 0 * 0.125f;
                    break;
                case 7:
                    x = 6 * 0.125f;
                    y = 0 * 0.125f;
                    break;
                case 8:
                    x = 7 * 0.125f;
                    y = 0 * 0.125f;
                    break;
                case 9:
                    x = 0 * 0.125f;
                    y = 1 * 0.125f;
                    break;
                case 10:
                    x = 2 * 0.125f;
                    y = 1 * 0.125f;
                    break;
                case 11:
                    x = 2 * 0.125f;
                    y = 1 * 0.125f;
                    break;
                case 12:
                    x = 3 * 0.125f;
                    y = 1 * 0.125f;
                    break;
                case 13:
                    x = 3 * 0.125f;
                    y = 1 * 0.125f;
                    break;
                case 14:
                    x = 4 * 0.125f;
                    y = 1 * 0.125f;
                    break;
                case 15:
                    x = 4 * 0.125f;
                    y = 1 * 0.125f;
                    break;
                case 16:
                    x = 1 * 0.125f;
                    y = 1 * 0.125f;
                    break;
            }
        }

        for (int i = 0; i < skind_render.Length; i++)
        {
            if (skind_render.Length > 0)
            {
                // Reading material gives this renderer its own material copy, so scale and offset
                // apply per renderer. After that, sharedMaterial refers to the same copy, so the
                // shader change below applies per renderer as well.
                skind_render[i].material.SetTextureScale("_MainTex", new Vector2(0.125f, 0.125f)); // 64 atlas
                skind_render[i].material.SetTextureOffset("_MainTex", new Vector2(x, y));
                // An outValue above zero selects the outline shader and writes outValue into its
                // _Outline property. Blue skips SetOutLineColor, which leaves the shader's outline
                // color unchanged.
                if (outValue > 0)
                {
                    skind_render[i].sharedMaterial.shader = Shader.Find("Toon/Basic Outline");
                    skind_render[i].sharedMaterial.SetFloat("_Outline", outValue);
                    if (outLC != OutLineColor.Blue)
                    {
                        SetOutLineColor(skind_render[i]);
                    }
                }
                else
                {
                    // Without an outline, the plain toon shader replaces whatever shader the
                    // material had.
                    skind_render[i].sharedMaterial.shader = Shader.Find("Toon/Basic");
                }
            }
        }

        // Mesh renderers get the same cell, scale and shader handling as the skinned ones.
        for (int i = 0; i < mesh_render.Length; i++)
        {
            if (mesh_render.Length > 0)
            {
                mesh_render[i].material.SetTextureScale("_MainTex", new Vector2(0.125f, 0.125f)); // 64 atlas
                mesh_render[i].material.SetTextureOffset("_MainTex", new Vector2(x, y));
                if (outValue > 0)
                {
                    mesh_render[i].sharedMaterial.shader = Shader.Find("Toon/Basic Outline");
                    mesh_render[i].sharedMaterial.SetFloat("_Outline", outValue);
                    if (outLC != OutLineColor.Blue)
                    {
                        SetOutLineColor(mesh_render[i]);
                    }
                }
                else
                {
                    mesh_render[i].sharedMaterial.shader = Shader.Find("Toon/Basic");
                }
            }
        }

        // Set only after both renderer lists have been updated.
        listTapOnCnt = 1;
    }

    /// <summary>
    /// Only Red sets _OutlineColor, to opaque red; any other value changes nothing.
    /// </summary>
    void SetOutLineColor(Renderer rdr)
    {
        switch (outLC)
        {
            case OutLineColor.Red:
                rdr.material.SetColor("_OutlineColor", new Color(1, 0, 0, 1));
                break;
        }
    }
}
