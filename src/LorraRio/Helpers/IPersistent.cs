/*
 * Contract for types that load and save their own state.
 */
using Newtonsoft.Json;


namespace LorraRio.Helpers {
    interface IPersistent {
        void Retrieve();
        void Store();

    }
}
