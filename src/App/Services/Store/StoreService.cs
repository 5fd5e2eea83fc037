/*
 * Runs in-app purchases for the store model along two paths. Items bought with real money go
 * through the IAPManager singleton: InitializeProductsData hands it the store ids and handlers,
 * StoreService_ProductLoaded copies the loaded store prices into the matching Purchase objects and
 * publishes them sorted, and a completed buy credits coins locally unless server verification is
 * on, in which case the verification callback sends the data to the server. Items bought with
 * coins are validated, paid for with SpendCoins and confirmed by the server when online, or
 * granted locally when offline. Results are reported through the success and failed signals on
 * _appInject.
 */
#region using directives

using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Common.Tools.Singleton;
using Common.Utils;
using Modules.App.Data.Powerups;
using Modules.App.Data.Purchases;
using Modules.App.Data.Resources;
using Modules.App.Data.Settings.Configuration.Store;
using Modules.App.Services.Base;
using Modules.App.Services.Network;

#endregion

namespace Modules.App.Services.Store
{
    public class StoreService : ServiceBase
    {
        private IAPConfiguration _iapConfiguration;

        /// <summary>
        /// Looked up from the global singleton on each access; other methods here reach the same
        /// instance through MonoGlobalSingleton directly.
        /// </summary>
        private IAPManager _iapManager
        {
            get { return MonoGlobalSingleton<IAPManager>.Instance; }
        }

        /// <summary>
        /// Must run before InitializeProductsData and any purchase, which read _iapConfiguration;
        /// it also hands the Google Play public key to IAPBaseSettings.
        /// </summary>
        public void Initialize(IAPConfiguration iapConfiguration)
        {
            Initialize();
            _iapConfiguration = iapConfiguration;
            IAPBaseSettings.AndrodPublicKey = _iapConfiguration.GooglePlayStorePublicKey;
        }

        /// <summary>
        /// False until the IAP manager has loaded at least one product.
        /// </summary>
        public bool HasProducts()
        {
            return _iapManager.Products.Count > 0;
        }

        /// <summary>
        /// Product ids and the verification callback are set before InitializePurchasesManager and
        /// CreateListOfProducts so the manager has them when it starts. Handlers are added with +=,
        /// so a second call would subscribe each one again and every event would be handled twice.
        /// </summary>
        public void InitializeProductsData()
        {
            DebugLog("InitializeProductsData");
            IAPBaseSettings.ProductsId = _appInject.StoreModel.GetStoreIDsList();
            _iapManager.OnPurchaseVerification = OnExternalPurchaseVerification;
            _iapManager.InitializePurchasesManager(_iapConfiguration.UseServerVerification);
            _iapManager.OnProductLoaded += StoreService_ProductLoaded;
            _iapManager.OnPurchaseFailed += PurchaseFailed;
            _iapManager.OnPurchaseCancelled += PurchaseCancelled;
            _iapManager.CreateListOfProducts();
        }

        private void DebugLog(string log)
        {
            DebugUtils.Log(log, DebugGroup.IAP);
        }

        /// <summary>
        /// Used for failures from the IAP manager and from server verification; like
        /// PurchaseCancelled it reports PurchaseFailTypes.PurchaseCancelled against the model's
        /// CurrentPurchase.
        /// </summary>
        private void PurchaseFailed()
        {
            _appInject.PurchaseFailedSignal.Dispatch(_appInject.StoreModel.CurrentPurchase,
                PurchaseFailTypes.PurchaseCancelled);
        }

        private void PurchaseCancelled()
        {
            _appInject.PurchaseFailedSignal.Dispatch(_appInject.StoreModel.CurrentPurchase,
                PurchaseFailTypes.PurchaseCancelled);
        }

        public void PurchaseItem(string id)
        {
            ProcessPurchase(id);
        }

        public void PurchaseItem(Purchase purchase)
        {
            ProcessPurchase(purchase);
        }

        private void ProcessPurchase(string id)
        {
            Purchase purchase = _appInject.StoreModel.GetPurchaseByID(id);
            ProcessPurchase(purchase);
        }

        /// <summary>
        /// A null purchase, such as an unknown id passed to the string overload, is ignored. The
        /// log line runs after the branch returns, whatever its outcome, and reads purchase.Product
        /// for every target type.
        /// </summary>
        private void ProcessPurchase(Purchase purchase)
        {
            if (purchase == null)
            {
                return;
            }

            switch (purchase.TargetType)
            {
                case PurchaseTargetType.External:
                    ProcessExternalPurchase(purchase);
                    break;
                case PurchaseTargetType.Internal:
                    ProcessInternalPurchase(purchase);
                    break;
            }

            PurchaseProduct purchaseProduct = purchase.Product;
            DebugLog(string.Format("StoreService: Purchase {0} Item: {1}", purchase.TargetType, purchaseProduct.Id));
        }

        /// <summary>
        /// The purchased callback is assigned, not added, before Buy, so a single handler is in
        /// place when the store answers.
        /// </summary>
        private void ProcessExternalPurchase(Purchase purchase)
        {
            MonoGlobalSingleton<IAPManager>.Instance.OnProductPurchased =
                OnExternalProductPurchased;
            PurchaseProduct purchaseProduct = purchase.Product;
            MonoGlobalSingleton<IAPManager>.Instance.Buy(purchaseProduct.Id);
        }

        /// <summary>
        /// Looks the purchase up again by the store's product id. Without server verification the
        /// product Amount is credited as coins here and the player saved; with it, this method adds
        /// no coins and only signals success and logs analytics.
        /// </summary>
        private void OnExternalProductPurchased(string productID, int purchaseNumber, bool isTest)
        {
            Purchase purchase = _appInject.StoreModel.GetPurchaseByID(productID);
            PurchaseProduct purchaseProduct = purchase.Product;
            if (!_iapConfiguration.UseServerVerification)
            {
                _appInject.CoinsCommands.AddCoins((int) purchaseProduct.Amount);
                _appInject.PlayerCommands.SaveLocalPlayer(true);
            }

            _appInject.PurchaseSuccessSignal.Dispatch(purchase);
            DebugLog($"Purchase {productID}\n IsTest = {isTest}\n\n\n");
            _appInject.AnalyticsCommands.LogPurchase(isTest, purchase);
        }

        /// <summary>
        /// Forwards the raw store data to the server; on success the product is consumed through
        /// GoogleIAB and reported to the IAP manager as done, and on failure PurchaseFailed
        /// dispatches the failed signal.
        /// </summary>
        private void OnExternalPurchaseVerification(object[] data)
        {
            DebugLog("OnExternalPurchaseVerification " + data);
            _appInject.ServerCommands.InApp(data, (product_id, count, isTest) =>
            {
                GoogleIAB.consumeProduct(product_id);
                MonoGlobalSingleton<IAPManager>.Instance.PurchasedDone(product_id, count, isTest);
            }, () =>
            {
                PurchaseFailed();
            });
        }

        /// <summary>
        /// A failed validation returns without any signal. The price is truncated to whole coins,
        /// so 4.9 costs 4. Online, coins are spent first and the server call decides success:
        /// power-ups go through PurchasePowerUp with the converted type, other items through
        /// InternalPurchase and are added locally in its success callback. Offline, the resource is
        /// granted right after spending, without a server call or DeltaDNA logging.
        /// </summary>
        private void ProcessInternalPurchase(Purchase purchase)
        {
            if (!InternalPurchaseValidation(purchase))
            {
                return;
            }

            PurchasePrice purchasePrice = purchase.Price;
            int coins = (int) purchasePrice.Price;

            if (NetworkService.IsConnect())
            {
                if (_appInject.CoinsCommands.SpendCoins(coins))
                {
                    PurchaseProduct purchaseProduct = purchase.Product;
                    if (IsPowerUpPurchase(purchaseProduct))
                    {
                        PowerUpType type = ConvertPowerUpType(purchaseProduct.Type);
                        _appInject.ServerCommands.PurchasePowerUp(
                            type,
                            () =>
                            {
                                _appInject.PlayerCommands.SaveLocalPlayer(true);
                                _appInject.PurchasesCommands.MakePurchase(purchaseProduct.Id);
                                _appInject.AnalyticsService.LogDeltaDNAPurchase(purchase);
                                _appInject.PurchaseSuccessSignal.Dispatch(purchase);
                            },
                            () =>
                            {
                                _appInject.PurchaseFailedSignal.Dispatch(
                                    purchase, PurchaseFailTypes.ServerFailed);
                            });
                    }
                    else
                    {
                        _appInject.ServerCommands.InternalPurchase(
                            purchaseProduct.Type,
                            () =>
                            {
                                _appInject.PlayerCommands.AddVirtualResource(purchaseProduct.Resource);
                                _appInject.PlayerCommands.SaveLocalPlayer(true);
                                _appInject.PurchasesCommands.MakePurchase(purchaseProduct.Id);
                                _appInject.AnalyticsService.LogDeltaDNAPurchase(purchase);
                                _appInject.PurchaseSuccessSignal.Dispatch(purchase);
                            },
                            () =>
                            {
                                _appInject.PurchaseFailedSignal.Dispatch(
                                    purchase, PurchaseFailTypes.ServerFailed);
                            });
                    }
                }
                else
                {
                    _appInject.PurchaseFailedSignal.Dispatch(
                        purchase, PurchaseFailTypes.NotEnoughCoins);
                }
            }
            else
            {
                if (_appInject.CoinsCommands.SpendCoins(coins))
                {
                    PurchaseProduct purchaseProduct = purchase.Product;
                    _appInject.PlayerCommands.AddVirtualResource(purchaseProduct.Resource);
                    _appInject.PlayerCommands.SaveLocalPlayer(true);
                    _appInject.PurchasesCommands.MakePurchase(purchaseProduct.Id);
                    _appInject.PurchaseSuccessSignal.Dispatch(purchase);
                }
                else
                {
                    _appInject.PurchaseFailedSignal.Dispatch(
                        purchase, PurchaseFailTypes.NotEnoughCoins);
                }
            }
        }

        /// <summary>
        /// Covers the same five types that ConvertPowerUpType maps, so ConvertPowerUpType's None
        /// branch is not reached from ProcessInternalPurchase.
        /// </summary>
        private bool IsPowerUpPurchase(PurchaseProduct purchaseProduct)
        {
            switch (purchaseProduct.Type)
            {
                case VirtualResourceType.PowerupRemoveOne:
                case VirtualResourceType.PowerupRemoveLine:
                case VirtualResourceType.PowerupSwapTwo:
                case VirtualResourceType.PowerupRemove3Area3x3:
                case VirtualResourceType.PowerupShuffle:
                    return true;
                default:
                    return false;
            }
        }

        private PowerUpType ConvertPowerUpType(VirtualResourceType type)
        {
            switch (type)
            {
                case VirtualResourceType.PowerupShuffle:
                    return PowerUpType.Shuffle;
                case VirtualResourceType.PowerupRemoveOne:
                    return PowerUpType.RemoveOne;
                case VirtualResourceType.PowerupRemoveLine:
                    return PowerUpType.RemoveLine;
                case VirtualResourceType.PowerupSwapTwo:
                    return PowerUpType.SwapTwo;
                case VirtualResourceType.PowerupRemove3Area3x3:
                    return PowerUpType.Remove3Area3x3;
                default:
                    return PowerUpType.None;
            }
        }

        /// <summary>
        /// Checks coins first with the same truncated price, then whether the item can be used now:
        /// Lifes always, LifesRefill only when lives are not full, Moves only while the level
        /// target is incomplete and its limitation counter is at 0, and a power-up only when
        /// HasNoPowerUp is true for it. Other types pass.
        /// </summary>
        private bool InternalPurchaseValidation(Purchase purchase)
        {
            PurchasePrice purchasePrice = purchase.Price;
            PurchaseProduct purchaseProduct = purchase.Product;
            int coins = (int) purchasePrice.Price;
            if (!_appInject.CoinsCommands.HasCoinsFor(coins))
            {
                return false;
            }

            switch (purchaseProduct.Type)
            {
                case VirtualResourceType.Lifes:
                    return true;
                case VirtualResourceType.LifesRefill:
                    return !_appInject.ClientService.HasFullLifes();
                case VirtualResourceType.Moves:
                    var target = _appInject.InGameModel.LevelTarget;
                    return !target.complete && (target.limitation.currentValue == 0);
                case VirtualResourceType.PowerupShuffle:
                    return _appInject.PowerupsCommands.HasNoPowerUp(PowerUpType.Shuffle);
                case VirtualResourceType.PowerupRemoveOne:
                    return _appInject.PowerupsCommands.HasNoPowerUp(PowerUpType.RemoveOne);
                case VirtualResourceType.PowerupRemoveLine:
                    return _appInject.PowerupsCommands.HasNoPowerUp(PowerUpType.RemoveLine);
                case VirtualResourceType.PowerupSwapTwo:
                    return _appInject.PowerupsCommands.HasNoPowerUp(PowerUpType.SwapTwo);
                case VirtualResourceType.PowerupRemove3Area3x3:
                    return _appInject.PowerupsCommands.HasNoPowerUp(PowerUpType.Remove3Area3x3);

                default:
                    return true;
            }
        }


        /// <summary>
        /// Store products without a matching Purchase in the model are skipped. The external list
        /// is reset and rebuilt, then sorted ascending by the parsed numeric price, so parsePrice
        /// must fill Price.Price first; prices 4.99, 0.99, 1.99 come out as 0.99, 1.99, 4.99.
        /// AccessExternalPurchase and the loaded signal are set only after sorting.
        /// </summary>
        private void StoreService_ProductLoaded()
        {
            List<IAPProduct> iapProducts = MonoGlobalSingleton<IAPManager>.Instance.Products;
            DebugLog("START LOADING PRODUCTS\n " + iapProducts.Count);
            List<Purchase> purchases = new List<Purchase>();

            foreach (IAPProduct product in iapProducts)
            {
                Purchase purchase = _appInject.StoreModel.GetPurchaseByID(product.productId);
                if (purchase != null)
                {
                    purchase.Price.FormattedPrice = product.formattedPrice;
                    parsePrice(product.price, purchase);
                    purchase.Price.Code = product.currencyCode;
                    purchases.Add(purchase);
                }
            }

            _appInject.StoreModel.ResetExternalPurchase();
            _appInject.StoreModel.ExternalPurchasesList.AddRange(purchases);
            _appInject.StoreModel.ExternalPurchasesList.Sort((Purchase x, Purchase y) => { return x.Price.Price.CompareTo(y.Price.Price); });
            _appInject.StoreModel.AccessExternalPurchase = true;
            _appInject.ExternalPurchasesListLoaded.Dispatch();
            DebugLog("\nEND LOADING PRODUCTS");
        }

        /// <summary>
        /// Splits a localized price string into number and currency symbol. The pattern takes 1 to
        /// 3 digits followed by one or more digits, commas, dots, whitespace or non-breaking spaces
        /// (code 160). If the number starts the string, the rest is the currency, otherwise the
        /// text before it is. "$1.99" gives currency "$" and 1.99; "1,99 €" matches "1,99 ", so the
        /// currency is "€" and the number goes to currencyToDecimalFormat.
        /// </summary>
        private void parsePrice(string priceFromGoogle, Purchase purchase)
        {
            string reg = @"(?:[0-9]{1,3})(?:[0-9,.\s" + char.ConvertFromUtf32(160) + "]+)";
            var m = Regex.Match(priceFromGoogle, reg);
            string price = m.Value;
            if (priceFromGoogle.IndexOf(price) == 0)
            {
                if (priceFromGoogle.Length != price.Length)
                {
                    purchase.Price.Currency = priceFromGoogle.Substring(price.Length);
                }
                else
                {
                    purchase.Price.Currency = string.Empty;
                }
            }
            else
            {
                purchase.Price.Currency = priceFromGoogle.Substring(0, priceFromGoogle.IndexOf(price));
            }

            purchase.Price.Currency = purchase.Price.Currency.Trim();
            price = price.Trim();
            price = currencyToDecimalFormat(price);
            // InvariantCulture makes the dot the decimal separator whatever the device locale.
            purchase.Price.Price = float.Parse(price, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Normalizes the number to invariant form. A comma second or third from the end is taken
        /// as the decimal mark and becomes a dot; remaining commas, or else spaces, or else
        /// non-breaking spaces, are dropped as grouping. "1 234,56" becomes "1 234.56" and then
        /// "1234.56"; "1,234" keeps its comma as grouping and becomes "1234".
        /// </summary>
        private string currencyToDecimalFormat(string value)
        {
            // Shorter strings such as "9" or "12" skip the separator check, which would otherwise
            // index before the start.
            if (value.Length >= 3)
            {
                char[] val = value.ToCharArray();
                if (val[val.Length - 2] == ',')
                {
                    val[val.Length - 2] = '.';
                }
                else if (val[val.Length - 3] == ',')
                {
                    val[val.Length - 3] = '.';
                }

                value = new string(val);
            }

            if (value.Contains(","))
            {
                value = value.Replace(",", string.Empty);
            }
            else if (value.Contains(" "))
            {
                value = value.Replace(" ", string.Empty);
            }
            else if (value.Contains(char.ConvertFromUtf32(160)))
            {
                value = value.Replace(char.ConvertFromUtf32(160), string.Empty);
            }

            return value.Replace(",", string.Empty);
        }
    }
}
