/*
 * Extension methods that check whether an Animator has a parameter with a given name, with one
 * overload also requiring a matching parameter type; both scan the parameter array in order and
 * stop at the first match.
 */
using UnityEngine;

namespace Common.Extensions
{
    public static class AnimatorExtensions
    {
        /// <summary>
        /// Matches on name alone, so a parameter of any type counts; an Animator with no parameters
        /// gives an empty array and returns false.
        /// </summary>
        public static bool HasParameterOfType(this Animator self, string name)
        {
            var parameters = self.parameters;
            
            foreach (var currParam in parameters)
            {
                if (currParam.name == name)
                {
                    return true;
                }
            }

            return false;
        }

        public static bool HasParameterOfType(this Animator self, string name, AnimatorControllerParameterType type)
        {
			var parameters = self.parameters;
            
            foreach (var currParam in parameters)
            {
                // The type test runs first, so the string compare is skipped for parameters of
                // another type.
                if (currParam.type == type && currParam.name == name)
                {
                    return true;
                }
            }
    
            return false;
        }
    }
}
