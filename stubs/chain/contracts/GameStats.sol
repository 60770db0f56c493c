// Stand-in for the game's statistics contract on the SKALE chain.
// SPDX-License-Identifier: MIT
pragma solidity ^0.8.0;

contract GameStats {
    uint256 public totalKeysCollected;
    uint256 public totalChestsUnlocked;
    uint256 public totalWeaponsPickedUp;
    uint256 public totalPlayersConnected;

    function collectKey() external { totalKeysCollected++; }
    function unlockChest() external { totalChestsUnlocked++; }
    function pickUpWeapon() external { totalWeaponsPickedUp++; }
    function connectPlayer() external { totalPlayersConnected++; }
}
