// Named by the enemy fields (using FM = FieldMgr); they use none of its members.
public static class FieldMgr
{
}
