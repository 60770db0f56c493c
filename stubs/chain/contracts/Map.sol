// Stand-in for the game's map NFT contract on the SKALE chain.
// SPDX-License-Identifier: MIT
pragma solidity ^0.8.0;

import "@openzeppelin/contracts/token/ERC1155/ERC1155.sol";

contract Map is ERC1155 {
    constructor() ERC1155("") {}

    function mint(address to) external { _mint(to, 1, 1, ""); }
}
