/*
 * Declares a class whose single private method has an empty body.
 */
namespace SpeedUp
{
    public class UpdateThread
    {
        private void lightButtons(){
        }


    }
}
