/*
 * On start, sets this Rigidbody's solver iteration count from a positive Inspector value, then
 * removes itself.
 */
using UnityEngine;
public class SolverIterationsSetting : MonoBehaviour {
    [SerializeField]
    private int itsSolverIterations = 6;
    private void Start() {
        Rigidbody body = GetComponent<Rigidbody>();
        if (body && 0 < itsSolverIterations) {
            body.solverIterations = itsSolverIterations;
        }
        Destroy(this);
    }
}
