// Named by the enemy controllers (using static B83Library); they use none of its members.
public static class B83Library {
}
