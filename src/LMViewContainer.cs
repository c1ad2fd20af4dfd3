/*
 * Keeps one shared LMView reference in a static field; Get returns null before Set.
 */
namespace LMView
{
    public class LMViewContainer
    {

        private static LMView objLMView;

        public static void Set(LMView lmView)
        {
            objLMView = lmView;
        }

        public static LMView Get()
        {
            return objLMView;
        }
    }
}
