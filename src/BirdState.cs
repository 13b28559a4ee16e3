/*
 * The animation states BlindBirdController asks for through Do_Animation.
 */
public enum BirdState {
    Idle,
    Fly,
    Die
}
