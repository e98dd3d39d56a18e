/*
 * Keeps each panel's maximum detection points (dp), its over-limit error and its set of address
 * cards in step with model changes. PropertyChanged and ConnectionChanged call UpdateMaximum,
 * which stores the maximum, sets which properties are enabled and re-checks the limit. They also
 * call UpdateCards, which picks a card combination for the required dp and rebuilds the connected
 * card nodes when that combination changes. On the first card update, GenerateOptions fills
 * _perStepLicense. It holds one row per slot count and one entry per step of the smallest card's
 * capacity, each entry being the preferred combination that reaches that step. UpdateCards then
 * only looks up an entry. The tables are built from the first connection's interface and kept for
 * the life of the instance.
 */
namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;
using System.Text.RegularExpressions;

internal class DetectionPointsCalculator : IRuntimeService, IRuntimeChangePropertyObserver, IRuntimeChangeConnectionObserver
{
    /// <summary>
    /// Model ids are resolved by name once, in the constructor, and used to index product
    /// interfaces, attributes and node connections.
    /// </summary>
    private readonly int _maxDetectionPointsAttributeId;
    private readonly int _addressCardsToPanelId;
    private readonly int _addressCardsSlotInterfaceId;
    private readonly int _panelToSystemId;
    private readonly int _licenseKeysToPanelId;

    private IRuntimeHelper _runtimeHelper;
    private IModelHelper _modelHelper;
    private IModelErrorRegister _modelErrorRegister;
    private IRuntimeChangeController _runtimeChange;
    private ILocalizationService _localizationService;

    /// <summary>
    /// Address-card products keyed by their multiplicity on the card interface, which is used as
    /// the card's dp capacity. ToDictionary throws if two products share a multiplicity.
    /// </summary>
    private Dictionary<int, ProductInfo> _cards;
    /// <summary>
    /// Keyed by product id. It stays null until GenerateOptions runs, which is why
    /// ConnectionChanged checks it for null.
    /// </summary>
    private Dictionary<int, LicenseCardInfo> _licenseCards;

    /// <summary>
    /// Set in GenerateOptions to the smallest card capacity. A required dp is rounded up to whole
    /// multiples of it before indexing _perStepLicense.
    /// </summary>
    private int _discreteStep;         //  this is the block of measure - 3500
    /// <summary>
    /// Row k holds combinations of k+1 slots. Entry i holds a combination whose total dp is at
    /// least i steps.
    /// </summary>
    private AddressCards[][] _perStepLicense; // this is the array of smart combinations - [0..maxSlots]=[discreteStep-m] m=(0..N)

    public DetectionPointsCalculator(IRuntimeHelper runtimeHelper, IRuntimeChangeController runtimeChange, IModelHelper modelHelper, IModelErrorRegister modelErrorRegister, ILocalizationService localizationService)
    {
        _runtimeHelper = runtimeHelper;
        _modelHelper = modelHelper;
        _modelErrorRegister = modelErrorRegister;
        _runtimeChange = runtimeChange;
        _localizationService = localizationService;

        // Subscribes this instance to five properties and to the license-key connection, so that
        // PropertyChanged and ConnectionChanged are called for them.
        _runtimeChange.SubscribePropertyChanged(FireModelDefinitions.PanelTypeProperty, this);
        _runtimeChange.SubscribePropertyChanged(FireModelDefinitions.DetectionPointsForFutureProperty, this);
        _runtimeChange.SubscribePropertyChanged(FireModelDefinitions.DetectionPointsProperty, this);
        _runtimeChange.SubscribePropertyChanged(FireModelDefinitions.NetworkingModeProperty, this);
        _runtimeChange.SubscribePropertyChanged(FireModelDefinitions.FirmwareVersionFpa, this);

        _licenseKeysToPanelId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.LicenseKeysToPanel);
        _runtimeChange.SubscribeConnectionChanged(_licenseKeysToPanelId, this);

        _panelToSystemId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.PanelToSystem);
        _maxDetectionPointsAttributeId = _modelHelper.GetAttributeId(FireModelDefinitions.MaximumDetectionPointsAttribute);
        _addressCardsToPanelId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.AddressCardsToPanel);
        _addressCardsSlotInterfaceId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.AddressCardSlotInterface);
    }

    public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
    {
        ArgumentChecker.ThrowIfNullFast(change);
        var node = change.Node;
        // A dp edit only re-checks the limit against the stored maximum, but it still falls
        // through to the card refresh at the end.
        if (change.PropertyId == FireModelDefinitions.DetectionPointsProperty ||
            change.PropertyId == FireModelDefinitions.DetectionPointsForFutureProperty)
        {
            CheckMaximum(node);
        }
        else if (change.PropertyId == FireModelDefinitions.FirmwareVersionFpa)
        {
            // A firmware change is applied to the children returned by GetChildren, refreshing
            // cards and then the maximum for each one. It returns early, so the node itself is not
            // refreshed.
            _modelHelper.GetChildren(node, 1).ForEach(p =>
            {
                UpdateCards(p, context);
                UpdateMaximum(p);
            });
            return;
        }
        else
        {
            // A non-root node whose networking mode changes also gets its parent's maximum
            // recomputed, since GetMaximum for one node can read another node's stored maximum.
            UpdateMaximum(node);
            if (change.PropertyId == FireModelDefinitions.NetworkingModeProperty && node != node.RuntimeContext.Runtime.Root)
            {
                var parent = _modelHelper.GetParent(node);
                UpdateMaximum(parent);
            }
        }
        // Runs after UpdateMaximum because UpdateCards reads the MaxDetectionPointsProperty that
        // was just stored.
        UpdateCards(node, context);
    }

    public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
    {
        ArgumentChecker.ThrowIfNullFast(change);
        // Only a node that is a known license card triggers a refresh. License connections made
        // before the first card generation are ignored, because _licenseCards is still null then.
        if (_licenseCards != null && _licenseCards.Keys.Contains(change.Node.ProductInfo.Id))
        {
            UpdateMaximum(change.RemoteNode);
            UpdateCards(change.RemoteNode, context);
        }
    }

    private void UpdateCards(Node node, SearchContext context)
    {
        // Only nodes whose panel-to-system interface points down are treated as panels; other
        // nodes are left untouched.
        if (IsPanel(node))
        {
            var currentConnection = node.Connections[_addressCardsToPanelId];
            if (!IsPanelWithAddressCards(node))
            {
                // ToList copies the connected nodes before removing them, so the removal does not
                // change the sequence being enumerated.
                currentConnection.Nodes.ToList().ForEach(s =>
                    _runtimeHelper.Remove(s, context));
                return;
            }

            // Negative property values are clamped to zero.
            var detectionPoints = Math.Max(0, node.PropertyBag.GetProperty<int>(FireModelDefinitions.DetectionPointsProperty));
            var detectionPointsForFuture = Math.Max(0, node.PropertyBag.GetProperty<int>(FireModelDefinitions.DetectionPointsForFutureProperty));
            var max = Math.Max(0, node.PropertyBag.GetProperty<int>(FireModelDefinitions.MaxDetectionPointsProperty));
            // A zero maximum leaves the cards as they are. Otherwise the required dp is current
            // plus future, capped at the maximum. For example, 3000 + 1000 with a maximum of 3500
            // requests 3500.
            if (max != 0)
            {
                UpdateCards(node, currentConnection, Math.Min(max, detectionPoints + detectionPointsForFuture), context);
            }
        }
    }

    /// <summary>
    /// Upon the connection to the panel, we add all cards we can support
    /// that together provide the most dp
    /// For the panel with the dp lower than the connected card dp,
    /// it will always add only one card that is closest that greater or equal to the required dp
    /// </summary>
    private void UpdateCards(Node node, Connection currentConnection, int dp, SearchContext context)
    {
        var savedCards = node.PropertyBag.GetProperty<AddressCards>(FireModelDefinitions.AddressCardsProperty); //  Read immediately from the property bag
        if (this._cards == null)
        {
            // The tables are built lazily from this connection's interface. Every later call
            // reuses them.
            GenerateOptions(currentConnection.InterfaceInfo);
        }

        // License cards connected to the panel take up card slots, so they reduce the row used
        // below.
        var machineryCard = GetCurrentLicenseCardInfos(node);
        // Ceiling division, so the chosen combination covers at least dp. With a step of 3500, dp
        // 4000 gives (4000+3499)/3500 = 2, and dp 0 gives 0.
        var step = (dp + _discreteStep - 1) / _discreteStep; //  adjust and take proper set of calculated cards
        // Subtracts one more because row k holds k+1 slots. A multiplicity of 4 with one license
        // card gives row 2, which is three address-card slots. A negative result falls back to row
        // 0.
        var licenseSlots = node.ProductInfo.Interfaces[this._addressCardsSlotInterfaceId].Multiplicity - machineryCard.Length - 1;
        // The license entries are appended after the chosen address cards, so they take part in
        // the comparison with the stored set.
        var cards = new AddressCards(_perStepLicense[licenseSlots < 0 ? 0 : licenseSlots][step].Cards.Concat(machineryCard));

        // When the set differs from the stored one, it is saved and every connected card node is
        // removed, so that the block below recreates them.
        if (!CardsEqual(cards, savedCards))
        {
            node.PropertyBag.SetProperty(FireModelDefinitions.AddressCardsProperty, cards);
            currentConnection.Nodes.ToList().ForEach(s =>
                _runtimeHelper.Remove(s, context));
        }
        // New nodes are created only when none are connected. A matching stored set with existing
        // nodes is therefore left as it is.
        if (!currentConnection.Nodes.Any())
        {
            if (cards.Cards.Any(s => s.Card != null))
            {
                // Empty placeholder entries and zero-dp entries are skipped. A card that appears
                // twice in the set gets two nodes.
                cards.Cards
                    .Where(s => s.Card != null && s.DetectionPoints > 0)
                    .ForEach(s => _runtimeHelper.CreateNewAndConnect(s.Card, 1, currentConnection.InterfaceInfo, node, context));
            }
        }
    }

    private LicenseCardInfo[] GetCurrentLicenseCardInfos(Node node)
    {
        // Connected products that are not known license cards are ignored. With no license
        // connection, the result is an empty array.
        return node.Connections.TryGetValue(_licenseKeysToPanelId, out var connection) 
            ? connection.Nodes
                .Where(n => _licenseCards.Keys.Contains(n.ProductInfo.Id))
                .Select(c => _licenseCards[c.ProductInfo.Id])
                .ToArray() 
            : new LicenseCardInfo[0];
    }

    private bool CardsEqual(AddressCards cards1, AddressCards cards2)
    {
        // The same reference, including both being null, counts as equal.
        if (cards1 == cards2)
        {
            return true;
        }
        if (cards1 == null || cards2 == null || cards1.Cards.Count() != cards2.Cards.Count())
        {
            return false;
        }
        // Compares position by position, so order matters. A license entry matches any license
        // entry in the same position; other entries are compared with the != operator.
        for (var i = 0; i < cards1.Cards.Count(); i++)
        {
            if ((cards1[i] is LicenseCardInfo) != (cards2[i] is LicenseCardInfo) ||
                !(cards1[i] is LicenseCardInfo) && cards1[i] != cards2[i])
            {
                return false;
            }
        }
        return true;
    }

    private void CheckMaximum(Node node)
    {
        var detectionPoints = node.PropertyBag.GetProperty<int>(FireModelDefinitions.DetectionPointsProperty);
        var detectionPointsForFuture = node.PropertyBag.GetProperty<int>(FireModelDefinitions.DetectionPointsForFutureProperty);
        var max = node.PropertyBag.GetProperty<int>(FireModelDefinitions.MaxDetectionPointsProperty);
        // The error is active only when the maximum is nonzero and the unclamped sum exceeds it.
        // It is attached to the future-dp property when that is positive, otherwise to the dp
        // property. The message is built only when requested.
        _modelErrorRegister.RegisterOrNot(max != 0 && detectionPoints + detectionPointsForFuture > max, node,
            detectionPointsForFuture > 0 ? FireModelDefinitions.DetectionPointsForFutureProperty : FireModelDefinitions.DetectionPointsProperty,
            nameof(DetectionPointsCalculator), () => GetErrorMessage(node, max));
    }

    private void UpdateMaximum(Node node)
    {
        // The maximum is stored before the enable flags and the check, because CheckMaximum reads
        // it back from the property bag.
        var maximum = GetMaximum(node);
        node.PropertyBag.SetProperty(FireModelDefinitions.MaxDetectionPointsProperty, maximum);
        EnableAddressCardProperties(node, IsPanelWithAddressCards(node) && maximum != 0);
        EnableDetectionPointsProperties(node, maximum != 0);
        CheckMaximum(node);
    }

    private void EnableDetectionPointsProperties(Node node, bool enable)
    {
        // Non-panel nodes only get the maximum property toggled.
        node.PropertyBag.EnableProperty(FireModelDefinitions.MaxDetectionPointsProperty, enable);
        if (IsPanel(node))
        {
            if (IsPanelWithAddressCards(node))
            {
                node.PropertyBag.EnableProperty(FireModelDefinitions.DetectionPointsForFutureProperty, enable);
                // On address-card panels, future dp follows the maximum and is reset to zero when
                // it is disabled. On other panels it is always disabled and zero.
                if (!enable)
                {
                    node.PropertyBag.SetProperty(FireModelDefinitions.DetectionPointsForFutureProperty, 0);
                }
            }
            else
            {
                node.PropertyBag.EnableProperty(FireModelDefinitions.DetectionPointsForFutureProperty, false);
                node.PropertyBag.SetProperty(FireModelDefinitions.DetectionPointsForFutureProperty, 0);
            }
        }
    }

    private void EnableAddressCardProperties(Node node, bool enable)
    {
        node.PropertyBag.EnableProperty(FireModelDefinitions.AddressCardsProperty, enable);
    }

    private int GetMaximum(Node node)
    {
        // A node without the panel-to-system interface makes the method throw.
        if (node.ProductInfo.Interfaces.TryGetValue(_panelToSystemId, out var down))
        {
            var twoWireMode = node.PropertyBag.PropertyEquals(FireModelDefinitions.NetworkingModeProperty, true);
            if (down.IsDownDirection)
            {
                // A LoopFirePanel panel gets a maximum of 0, which disables dp tracking and cards
                // for it.
                if (IsTwoLoopPanel(node))
                {
                    return 0;
                }

                var result = GetMaxAttribute(node.ProductInfo);
                if (twoWireMode)
                {
                    // Integer halving, so an attribute of 7000 gives 3500 and odd values round
                    // down.
                    result /= 2;                //  for now, value for 2-wire per panel 
                }

                return result;
            }
            else
            {
                // On the other side of the interface, networking mode makes the node use its own
                // product attribute.
                if (node.PropertyBag.PropertyEquals(FireModelDefinitions.NetworkingModeProperty, true))
                {
                    return GetMaxAttribute(node.ProductInfo);
                }
                // Otherwise the node takes the stored maximum of the first connected panel, unless
                // that panel is a LoopFirePanel or there is none, in which case it gets 0.
                if (node.Connections.TryGetValue(_panelToSystemId, out var connection)
                    && connection?.Nodes?.FirstOrDefault() is Node panel
                    && !IsTwoLoopPanel(panel))
                {
                    return panel.PropertyBag.GetProperty<int>(FireModelDefinitions.MaxDetectionPointsProperty);
                }
                return 0;
            }
        }
        throw new InvalidOperationException();
    }

    private bool IsTwoLoopPanel(Node node)
    {
        return node.PropertyBag.PropertyEquals(FireModelDefinitions.PanelTypeProperty, "LoopFirePanel");
    }

    private string GetErrorMessage(Node node, int max)
    {
        // Formats the localized error text with the maximum.
        return string.Format(Resources.MaximumDetectionPointsError, max);
    }

    private int GetMaxAttribute(ProductInfo product)
    {
        // Throws when the product has no maximum-dp attribute.
        if (product.Attributes.TryGet(_maxDetectionPointsAttributeId, out int result))
        {
            return result;
        }
        throw new InvalidOperationException();
    }

    private bool IsPanel(Node node)
    {
        return node.ProductInfo.Interfaces.TryGetValue(_panelToSystemId, out var down) && down.IsDownDirection;
    }

    private bool IsPanelWithAddressCards(Node panel)
    {
        // Only legacy panels of the two modular types carry address cards.
        return PanelHelper.IsPanelLegacy(panel) &&
               (panel.PropertyBag.PropertyEquals(FireModelDefinitions.PanelTypeProperty, "ModularFirePanel") ||
                panel.PropertyBag.PropertyEquals(FireModelDefinitions.PanelTypeProperty, "ModularFirePanelPreconfigured"));
    }

    /// <summary>
    /// This method calculates the options available for the panel with Address Card connections
    /// </summary>
    /// <param name="interfaceInfo"></param>
    private void GenerateOptions(InterfaceInfo interfaceInfo)
    {
        // The slot count of the card interface sets the number of table rows.
        var quantity = interfaceInfo.Multiplicity;
        // Products with positive multiplicity on the card interface become the card options.
        this._cards = interfaceInfo.Products
            .Where(p => p.Interfaces[interfaceInfo.Id].Multiplicity > 0)
            .ToDictionary(
                s => s.Interfaces[interfaceInfo.Id].Multiplicity,
                s => s);
        // License cards are the products on the backward side of the first slot interface that
        // lack the card interface. Each is named through its localized CTN.
        this._licenseCards = _modelHelper.GetBackwardInterface(_modelHelper.GetInterfaceByName(FireModelDefinitions.AddressCardSlotInterface)
                .FirstOrDefault())
            .Products.Where(p => !p.Interfaces.ContainsKey(interfaceInfo.Id))
            .ToDictionary(
                s => s.Id,
                s => new LicenseCardInfo(GetLicenseCardName(s.Ctn)));
        this._discreteStep = this._cards.Keys.Min();//  this is the block of measure - 3500
        this._perStepLicense = new AddressCards[quantity][];

        for (var maxSlots = 0; maxSlots < quantity; maxSlots++)
        {
            // The inner array is sized for the largest total a row can reach. With cards of 3500
            // and 5000 and two slots, maxDp is 10000 and the length is 10000/3500+1 = 3.
            var maxDp = this._cards.Keys.Max() * (maxSlots + 1);
            this._perStepLicense[maxSlots] = new AddressCards[(maxDp / this._discreteStep) + 1]; // prepare array for N records (0 .. max/3500) of combinations

            var all = this._cards.Select(s => new AddressCardInfo { Card = s.Value, DetectionPoints = s.Key })
                .AddToTail(new AddressCardInfo { Card = null, DetectionPoints = 0 });                  //  Put indefinite card into the set
            var orderedCards = all.OrderBy(s => s.DetectionPoints).ToList();                 //  Sorted array (0 .. min(dp) .. max(dp))

            int[] slots = new int[maxSlots + 1];                                        //  for the speed, we allocate once in the loop
            // Visits every multiset of maxSlots+1 picks from the sorted options. The placeholder
            // at index 0 lets combinations with fewer real cards take part.
            Iterate(orderedCards.Count, 0, orderedCards.Count, slots, () =>
            {
                // The combination is copied right away, because the shared slots array is
                // overwritten by the next iteration.
                var cards = new AddressCards(slots.Select(s => orderedCards[s]).ToList());
                //  here is the iteration for the every combination
                var pos = cards.Cards.Sum(s => s.DetectionPoints) / this._discreteStep;
                SetBest(pos, cards, maxSlots);
            });
        }
    }

    /// <summary>
    /// This function fills the already allocated slot for maximum number of DP (step=3500)
    /// </summary>
    /// <param name="index"></param>
    /// <param name="cards"></param>
    private void SetBest(int index, AddressCards cards, int maxSlots)
    {
        // Walks down from index while the new combination is preferred, and stops at the first
        // entry where the stored one wins.
        while (index >= 0)
        {
            var best = GetBest(cards, this._perStepLicense[maxSlots][index]);
            if (best != cards)
            {
                break;
            }
            this._perStepLicense[maxSlots][index] = best;
            index--; // move to the lower neighbor
        }
    }

    /// <summary>
    /// This function selects the most suitable combination
    /// </summary>
    /// <param name="cards1"></param>
    /// <param name="cards2"></param>
    /// <returns></returns>
    private AddressCards GetBest(AddressCards cards1, AddressCards cards2)
    {
        //  comparison function that works either for preset cards and iterated cards
        if (cards2 != null)
        {
            // The first criterion is the total price, negated so that the cheaper set scores
            // higher.
            if (GetBest(cards1, cards2, s => s.Card == null ? decimal.Zero : -s.Card.Model.Price, out var result))
            {
                return result;
            }
            // When prices tie, the set with more empty placeholders (fewer cards) wins. If both
            // criteria tie, cards1 is kept. An empty table entry (null cards2) always loses.
            if (GetBest(cards1, cards2, s => s.Card == null ? 1 : 0, out var result2))
            {
                return result2;
            }
        }
        return cards1;
    }

    /// <summary>
    /// Calculates two sets regarding a function
    /// </summary>
    /// <param name="cards1">Set 1</param>
    /// <param name="cards2">Set 2</param>
    /// <param name="points">How to calculate</param>
    /// <param name="result">Choice</param>
    /// <returns></returns>
    private bool GetBest(AddressCards cards1, AddressCards cards2, Func<AddressCardInfo, decimal> points, out AddressCards result)
    {
        // Returns false with a null result when both sums are equal, so the caller can move on to
        // the next criterion.
        var set1 = cards1.Cards.Sum(s => points(s));
        var set2 = cards2.Cards.Sum(s => points(s));
        if (set1 == set2)
        {
            result = null;
            return false;
        }
        result = set1 > set2 ? cards1 : cards2;
        return true;
    }

    /// <summary>
    /// Iterate all possible variants for the available cards and fill in the table for the articles
    /// </summary>
    /// <param name="variants"></param>
    /// <param name="currentSlot"></param>
    /// <param name="previousIndex"></param>
    /// <param name="slots"></param>
    /// <param name="p"></param>
    private void Iterate(int variants, int currentSlot, int previousIndex, int[] slots, Action p)
    {
        // The recursion depth equals slots.Length, and p runs once per complete assignment.
        if (currentSlot >= slots.Length)
        {
            p();
        }
        else
        {
            // the only trick we made here is that all the cards down the previous chosen card do not need to be enumerated, 
            // since it increases the time for the enumeration, not the DP (3000 vs 5000)
            var loopVariants = Math.Min(variants, previousIndex + 1);
            // Indices never increase from slot to slot, so each multiset is produced once. Three
            // options and two slots give six combinations.
            for (var i = 0; i < loopVariants; i++) // all the cards down the previous chosen card do not need to be enumerated
            {
                slots[currentSlot] = i;
                Iterate(variants, currentSlot + 1, i, slots, p);
            }
        }
    }

    private string GetLicenseCardName(string ctn)
    {
        // Strips every non-alphanumeric run and uses the rest as the localization key. For
        // example, "AB-12 3" becomes "AB123".
        string node = Regex.Replace(ctn, @"[^a-zA-Z0-9]+", "");
        return _localizationService[node];
    }
}
