/// <summary>
/// Accepts every integer: ValidateAsync always completes with true.
/// </summary>
internal class ValidationService
{
    public async System.Threading.Tasks.Task<bool> ValidateAsync(int value) {
        return true;
    }
}
