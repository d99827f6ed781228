/*
 * Moves the player's respawn point to this trigger when the torso enters it alive.
 */
using UnityEngine;

public class SavePoint : MonoBehaviour {
    private Respawner respawn;
    private Limbs limbs;
    private StateMachine state;

    public Vector2 offsetSpawn;

    void Awake()
    {
        GameObject control = GameObject.Find("RocketControl");
        state = control.GetComponent<StateMachine>();
        limbs = control.GetComponent<Limbs>();
        respawn = control.GetComponent<Respawner>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (state.dead == false && other.collider == limbs.BodyParts[(int)LimbType.Torso].bodyPart.collider)
        {
            // The spawn point uses this trigger's y plus the offset; e.g. a trigger at y 300 with
            // offset (2, 5) gives (2, 305, 0).
            respawn.spawnPos = new Vector3(offsetSpawn.x, transform.position.y + offsetSpawn.y, 0);
        }
    }
}
