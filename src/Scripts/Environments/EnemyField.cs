/*
 * Base for stage layouts: InitEnemies stores the deploy delegates and runs EnemyInitialize, then
 * StartEnemies runs EnemySequence as a coroutine. Subclass sequences call the delegates, so
 * InitEnemies has to run first.
 */
using System.Collections;
using UnityEngine;

public class EnemyField : MonoBehaviour
{
    private const float itsAngle360 = 2f * Mathf.PI;
    protected EnemyMother.DeployEnemyDelegate itsDeployEnemy;
    protected EnemyMother.DeployObstacleDelegate itsDeployObstacle;
    public void InitEnemies(EnemyMother.DeployEnemyDelegate theDeployEnemy, EnemyMother.DeployObstacleDelegate theDeployObstacle)
    {
        itsDeployEnemy = theDeployEnemy;
        itsDeployObstacle = theDeployObstacle;

        EnemyInitialize();
    }

    protected virtual void EnemyInitialize()
    {

    }

    public void StartEnemies()
    {
        StartCoroutine(EnemySequence());
    }

    protected virtual IEnumerator EnemySequence()
    {
        yield return null;
    }

    public virtual string GetFieldName()
    {
        return "?";
    }

    protected Vector2 RandomOnUnitCircle()
    {
        float angle = Random.Range(0f, itsAngle360);
        // Sin for x and cos for y put angle 0 at (0, 1) and turn clockwise.
        return new Vector2(Mathf.Sin(angle), Mathf.Cos(angle));
    }
}
