using UnityEngine;

/// <summary>
/// Broadcasts the traveller's song to the fox and the bird through a shared flag that stays raised
/// until both have acted on it.
/// </summary>
public class EventHandler : MonoBehaviour
{
    // For synchronous events we want a mechanism to detect when a sound is just made.
    // This lets all objects be sure that they are reacting to a sound, even if they do it at 
    // different framerates. Important for objects that aren't the same.
    private static bool justSung;
    public FoxMovement foxboss;
    public Bird bird;
    /** When the song is sung, every listener is marked as not having acted yet and justSung
      * is set to true. While justSung holds, conditions for the objects to act are met
      * and each object is instructed to move. Events handler recognizes all objects actions
      * are taken and resets justSung to false. 
      */
    public void songSung()
    {
        // Both listeners are marked pending before the flag is raised, so neither sees the flag
        // without also being pending.
        this.foxboss.setHeardActionsComplete(false);
        this.bird.setHeardActionsComplete(false);
        justSung = true;
    }

    /*  Constantly gets checked to see if the sung event has happened.
     *  Should be helpful for synchronization.
     */ 
    public bool isJustSung(){
        return EventHandler.justSung;
    }

    /*  Once it is just sung, objects start checking for it to be finished. A method: getHeardActionsComplete
     *  is called to check whether each action listening to the sung event has finished. When they have, just sung
     *  is set to false.
     */     
    void justSungActionsComplete()
    {
        // If the fox is unassigned the flag is never cleared, so it stays raised from the first
        // song onward; the bird has no null check and must be assigned.
        if (this.foxboss != null && this.foxboss.getHeardActionsComplete() && this.bird.getHeardActionsComplete())
        {
            EventHandler.justSung = false;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        justSungActionsComplete();
    }
}
