/*
 * In-app payload with a product id, the updated user model and an integer is_test flag.
 */
using Modules.App.Services.Network.Data;

namespace Modules.App.Services.Network.Response
{
    public class InAppResponse
    {
        public string product_id;
        public UserModel user_model;
        public int is_test;
    }
}
