using UnityEngine;

/// <summary>
/// The local player's choice of tool: from empty hands 1 takes the hammer (build mode, with the
/// current piece's preview), 2 the axe, 3 the destroy hammer; the same key again puts it away.
/// </summary>
public class canBuild : MonoBehaviour
{
    Character cr;
    BuildMod buildMod;

    private void Awake()
    {
        cr = GetComponent<Character>();
        buildMod = GetComponent<BuildMod>();
    }

    private void Update()
    {
        Take(KeyCode.Alpha1, State.build, cr.hammer);
        Take(KeyCode.Alpha2, State.axe, cr.axe);
        Take(KeyCode.Alpha3, State.destroy, cr.destroyHammer);
    }

    void Take(KeyCode key, State tool, GameObject toolMesh)
    {
        if (Input.GetKeyDown(key) && (cr.state == State.idle || cr.state == tool))
        {
            cr.state = cr.state == tool ? State.idle : tool;
            if (cr.state == State.build)
            {
                buildMod.InstantiateObject(buildMod.constValue);
            }
        }
        // The tool shows while its state lasts, so BuildMod's Escape hides the hammer too.
        toolMesh.SetActive(cr.state == tool);
    }
}
