/*
 * Which side of the chain's start ChainTrigger places the hanging object on.
 */
public enum BindedObject_Location {
    RIGHT,
    LEFT
}
